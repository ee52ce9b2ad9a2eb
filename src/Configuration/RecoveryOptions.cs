/*
 * Holds the settings for where and how the configuration file is stored and what happens when
 * saving or loading it fails. Four properties keep no value of their own: they read and write the
 * matching Config members directly, so a change through them takes effect in Config at once. Three
 * of these four carry SaveRule(Ignore = true), but ConfigEncoding does not. The other three
 * properties are auto-properties whose defaults the constructor sets.
 */
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration 
{
	[Options(Category = "RecoveryOptions.Category", ShortName = "RecoveryOptions.ShortName", LongName = "RecoveryOptions.LongName")]
	public sealed class RecoveryOptions : Options
	{
		/// <summary>
		/// Constructing an instance leaves the Config-backed values as they are, because only the
		/// auto-properties get defaults here.
		/// </summary>
		public RecoveryOptions()
		{
			UsePasswordEncryption = true;
			WindowStateSave = WindowStateSaveOption.Never;
			WindowPositionSave = WindowPositionSaveOption.Save;
		}

		[Editor("RecoveryOptions.ConfigFileLocation", Editor = PropertyEditor.FolderPicker, ColSpan = true)]
		[SaveRule(Ignore = true)]
		public string ConfigFileLocation
		{
			get { return Config.ConfigPath; }
			set { Config.ConfigPath = value; }
		}

		[Editor("RecoveryOptions.UsePasswordEncryption")]
		public bool UsePasswordEncryption
		{
			get;
			set;
		}

		[Editor("RecoveryOptions.ConfigEncoding", Editor = PropertyEditor.EncodingComboBox)]
		public int ConfigEncoding
		{
			get { return Config.ConfigEncoding; }
			set { Config.ConfigEncoding = value; }
		}

		[Editor("RecoveryOptions.OnSaveError")]
		[SaveRule(Ignore = true)]
		public OnSaveErrorAction OnSaveError
		{
			get { return Config.OnSaveErrorAction; }
			set { Config.OnSaveErrorAction = value; }
		}

		[Editor("RecoveryOptions.OnLoadError")]
		[SaveRule(Ignore = true)]
		public OnLoadErrorAction OnLoadError
		{
			get { return Config.OnLoadErrorAction; }
			set { Config.OnLoadErrorAction = value; }
		}

		[Editor("RecoveryOptions.WindowPositionSave")]
		public WindowPositionSaveOption WindowPositionSave
		{
			get;
			set;
		}

		[Editor("RecoveryOptions.WindowStateSave")]
		public WindowStateSaveOption WindowStateSave
		{
			get;
			set;
		}
	}
}
