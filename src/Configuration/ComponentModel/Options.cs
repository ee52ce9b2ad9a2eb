/*
 * Base of every options class. It keeps a list of enabled values read from one comma-separated
 * string: "a,b" gives two entries, and null or empty gives none.
 */
namespace DordeNia.Configuration.ComponentModel
{
    public abstract class Options
    {
        private string[] enabledValues = new string[0];

        public string[] ObtainEnabledValues()
        {
            return this.enabledValues;
        }

        public void ReadEnabledValues(string values)
        {
            this.enabledValues = string.IsNullOrEmpty(values) ? new string[0] : values.Split(',');
        }
    }
}
