/*
 * Serializes option objects to XML by reflection over their public properties and reads them back
 * into existing instances. Write opens an Options element whose Id is the type's full name, and
 * Read scans forward to the matching one. Ordinary values become attributes of the current
 * element, while properties tagged Collection or NestedOptions become child elements, so
 * properties are ordered to write and read attributes first. Credentials become Domain, UserName
 * and Password attributes, with the password Base64-encoded when UsePasswordEncryption is on.
 * Options objects also round-trip their enabled names through an EnabledFields attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

using DordeNia.Configuration.ComponentModel;
using DordeNia.Core.Network;

namespace DordeNia.Configuration
{
    internal sealed class OptionsSerializer
    {
        /// <summary>
        /// Explicit password-encoding setting; while it is null, UsePasswordEncryption asks
        /// RecoveryOptions on each get.
        /// </summary>
        private bool? _usePasswordEncryption;

        public OptionsSerializer()
        {
        }

        /// <summary>Writes options into given XML writer.</summary>
        /// <param name="options">Options to write.</param>
        /// <param name="writer">XML writer.</param>
        public void Write(object options, XmlWriter writer)
        {
            writer.WriteStartElement("Options");
            // Read locates this block by comparing Id with the runtime type's full name.
            writer.WriteAttributeString("Id", options.GetType().FullName);
            this.WriteDataOnly(options, writer, null, new string[0]);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes into the element the writer already has open. Names in filter are skipped, and a
        /// non-null enabled list admits only the names it holds. Null values are left out, so
        /// reading them back keeps the target's current value.
        /// </summary>
        public void WriteDataOnly(object options, XmlWriter writer, string[] enabled, params string[] filter)
        {
            var settings = options as ComponentModel.Options;
            if (settings != null)
            {
                // Written before any property; the enabled names are joined with commas, so
                // ["A","B"] becomes "A,B".
                var value = string.Join(",", settings.ObtainEnabledValues());
                writer.WriteAttributeString("EnabledFields", value);
            }

            var optionClass = options.GetType();

            var properties = GetOrderedProperties(optionClass);
            for (int i = 0; i < properties.Length; i++)
            {
                var pi = properties[i];
                var attr = SaveRuleAttribute.GetAttribute(pi);

                if (filter.Length > 0 && filter.FirstOrDefault(f => f == pi.Name) != null)
                    continue;

                if (enabled != null && enabled.FirstOrDefault(e => e == pi.Name) == null)
                    continue;

                if (attr != null && attr.Ignore == true)
                    continue;

                var val = pi.GetValue(options, null);
                if (val == null)
                    continue;

                this.Write(writer, attr, pi, val);
            }
        }

        /// <summary>Attributes must precede the child elements, so collections and nested options come last.</summary>
        private static PropertyInfo[] GetOrderedProperties(Type optionClass)
        {
            // A missing attribute makes the lifted comparison false, so untagged and Standard
            // properties sort before Collection and NestedOptions ones; OrderBy is stable, keeping
            // GetProperties order within each group.
            return optionClass.GetProperties().OrderBy(p => SaveRuleAttribute.GetAttribute(p)?.Rule > SaveRule.Standard).ToArray();
        }

        private void Write(XmlWriter writer, SaveRuleAttribute attr, PropertyInfo pi, object val)
        {
            // Only used for nested options: their own enabled names when OnlyEnabled is set and
            // the value is Options, otherwise null, which writes every property.
            string[] enabled = (attr != null && attr.OnlyEnabled)
                ? (val as ComponentModel.Options)?.ObtainEnabledValues()
                : null;

            if (attr?.Rule == SaveRule.Collection)
            {
                writer.WriteStartElement(pi.Name);
                // The property must hold an IList; each item becomes its own child element.
                this.Write(writer, (IList)val, attr.OnlyEnabled);
                writer.WriteEndElement();
            }
            else if (attr?.Rule == SaveRule.NestedOptions)
            {
                writer.WriteStartElement(pi.Name);
                this.WriteDataOnly(val, writer, enabled);
                writer.WriteEndElement();
            }
            else if (val is Credentials)
            {
                // Written under fixed attribute names, not under the property name.
                this.Write(writer, (Credentials)val);
            }
            else
            {
                this.Write(writer, pi.Name, val);
            }
        }

        /// <summary>Reads options from given XML reader.</summary>
        /// <param name="options">Options to fill.</param>
        /// <param name="reader">XML reader.</param>
        public void Read(object options, XmlReader reader)
        {
            var optionClass = options.GetType();
            string currentId = optionClass.FullName;

            // Reads only the first Options element whose Id matches; with no match the object is
            // left unchanged and the reader ends at the end of the document.
            while (reader.ReadToFollowing("Options"))
            {
                if (reader.GetAttribute("Id") == currentId)
                {
                    this.ReadDataOnly(options, reader);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads from the element the reader is on; names in filter are skipped, and properties
        /// whose data is absent keep their current values.
        /// </summary>
        public void ReadDataOnly(object options, XmlReader reader, params string[] filter)
        {
            var settings = options as ComponentModel.Options;
            if (settings != null)
                settings.ReadEnabledValues(reader.GetAttribute("EnabledFields"));

            // Same order as writing, so attributes are read while the reader still sits on this
            // element, before Collection and NestedOptions reads move it into children.
            var properties = GetOrderedProperties(options.GetType());
            for (int i = 0; i < properties.Length; i++)
            {
                var pi = properties[i];
                var attr = SaveRuleAttribute.GetAttribute(pi);
                if (filter.Length > 0 && filter.FirstOrDefault(f => f == pi.Name) != null)
                    continue;

                if (attr != null && attr.Ignore == true)
                    continue;

                this.Read(reader, attr, options, pi);
            }
        }

        private void Read(XmlReader reader, SaveRuleAttribute attr, object options, PropertyInfo pi)
        {
            if (attr?.Rule == SaveRule.Collection)
            {
                // ReadToFollowing moves the shared reader forward in document order, so elements
                // before the current position are never found again.
                if (reader.ReadToFollowing(pi.Name))
                {
                    // The subtree reader starts before this element, so its ReadToFollowing calls
                    // search only inside it.
                    var subTree = reader.ReadSubtree();
                    var list = (IList)pi.GetValue(options, null);
                    var childType = attr.ChildType;

                    // Without ChildType, items already in the list are updated in place by
                    // matching their type names in order; once one is missing the subtree is
                    // exhausted and later items stay unchanged.
                    if (childType == null)
                    {
                        foreach (var item in list)
                        {
                            if (subTree.ReadToFollowing(item.GetType().Name))
                                this.ReadDataOnly(item, subTree);
                        }
                    }
                    else while (subTree.ReadToFollowing(childType.Name))
                    {
                        // With ChildType, every matching element appends a new item after any the
                        // list already held; strings come from their Value attribute.
                        if (childType == typeof(string))
                        {
                            var str = reader.GetAttribute("Value");
                            list.Add(str);
                        }
                        else
                        {
                            var item = Activator.CreateInstance(childType);
                            this.ReadDataOnly(item, subTree);
                            list.Add(item);
                        }
                    }
                }
            }
            else if (attr?.Rule == SaveRule.NestedOptions)
            {
                if (reader.ReadToFollowing(pi.Name))
                {
                    var subTree = reader.ReadSubtree();
                    // Moves onto the nested element itself so its attributes can be read.
                    subTree.ReadToFollowing(pi.Name);
                    this.ReadDataOnly(pi.GetValue(options, null), subTree);
                }
            }
            else
            {
                // Null covers absent or empty attributes and incomplete credentials; the property
                // then keeps its value.
                var val = this.Read(pi, reader);
                if (val != null)
                    pi.SetValue(options, val, null);
            }
        }

        private void Write(XmlWriter writer, Credentials credentials)
        {
            if (credentials != null)
            {
                writer.WriteAttributeString("Domain", credentials.Domain);
                writer.WriteAttributeString("UserName", credentials.UserName);
                // Base64 of the UTF-8 bytes when encoding is on, reversed by Base64Decode on read.
                writer.WriteAttributeString("Password", !this.UsePasswordEncryption ? credentials.Password : Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.Password)));
            }
        }

        /// <summary>
        /// Each item becomes an element named after its runtime type's simple name, the name Read
        /// searches for.
        /// </summary>
        private void Write(XmlWriter writer, IList collection, bool onlyEnabled)
        {
            foreach (var item in collection)
            {
                var type = item.GetType();
                writer.WriteStartElement(type.Name);
                if (type == typeof(string))
                {
                    writer.WriteAttributeString("Value", (string)item);
                }
                else
                {
                    string[] enabled = (onlyEnabled && item is ComponentModel.Options)
                        ? (item as ComponentModel.Options).ObtainEnabledValues()
                        : null;

                    this.WriteDataOnly(item, writer, enabled);
                }

                writer.WriteEndElement();
            }
        }

        private void Write(XmlWriter writer, string key, object value)
        {
            if (value != null)
            {
                string val;
                if (value is Color)
                {
                    var color = (Color)value;
                    val = color.Name;
                }
                else if (value is DateTime)
                {
                    var date = (DateTime)value;
                    val = date.ToString("yyyy-MM-dd");
                }
                else if (value is Enum)
                {
                    // Unboxing to int needs an int-based enum; Timeout.Min1, for example, is
                    // written as 60000.
                    var enumVal = (int)value;
                    val = enumVal.ToString();
                }
                else
                {
                    val = value.ToString();
                }

                writer.WriteAttributeString(key, val);
            }
        }

        private object Read(PropertyInfo pi, XmlReader reader)
        {
            var attribute = reader.GetAttribute(pi.Name);
            var isCredentials = pi.PropertyType == typeof(Credentials);

            // Credentials have no attribute named after the property, so they skip this exit.
            if (string.IsNullOrEmpty(attribute) && isCredentials == false)
                return null;

            if (isCredentials)
            {
                // Both UserName and Password must be non-empty; Domain may be absent.
                if (string.IsNullOrEmpty(reader.GetAttribute("UserName")) || string.IsNullOrEmpty(reader.GetAttribute("Password")))
                    return null;

                var domain = reader.GetAttribute("Domain");
                var username = reader.GetAttribute("UserName");
                var password = !this.UsePasswordEncryption ? reader.GetAttribute("Password") : Base64Decode(reader.GetAttribute("Password"));
                return new Credentials(domain, username, password);
            }

            if (pi.PropertyType.IsEnum)
            {
                return int.Parse(attribute);
            }

            if (pi.PropertyType == typeof(bool))
            {
                // Case-insensitive match against "True"; any other text, such as "yes", gives
                // false.
                return string.Compare(bool.TrueString, attribute, true) == 0;
            }

            if (pi.PropertyType == typeof(Uri))
            {
                return new Uri(attribute);
            }

            if (pi.PropertyType == typeof(FileInfo))
            {
                return new FileInfo(attribute);
            }

            if (pi.PropertyType == typeof(Color))
            {
                // An unknown name gives a color with that name and an ARGB value of zero.
                return Color.FromName(attribute);
            }

            return Convert.ChangeType(attribute, pi.PropertyType);
        }

        /// <summary>
        /// Falls back to the raw input when it is not valid Base64.
        /// </summary>
        private string Base64Decode(string value)
        {
            string result;
            try
            {
                result = Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch (FormatException)
            {
                result = value;
            }

            return result;
        }

        public bool UsePasswordEncryption
        {
            get
            {
                // With no explicit value, the RecoveryOptions setting is fetched from Config on
                // every get, without caching it.
                if (!this._usePasswordEncryption.HasValue)
                {
                    var rec = Config.Query<RecoveryOptions>();
                    return rec.UsePasswordEncryption;
                }

                return this._usePasswordEncryption.Value;
            }

            set
            {
                this._usePasswordEncryption = value;
            }
        }
    }
}
