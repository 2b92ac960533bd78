/*
 * Describes one table column by its name, type text, default parameter name, nullability, maximum
 * length, sync flag and table alias. Constructors chain to the default one, which starts
 * IsNullable and Sync as true before the longer overloads overwrite them. The DataType overload
 * turns its enum into text through Parameter.TypeText. ICloneable.Clone builds its copy with the
 * copy constructor.
 */
using System;
using System.Text;

namespace Elledor.DataAccess.Common
{
    public class Column : ICloneable
    {
        private int maximumLength;
        private string tableAlias;

        public Column()
        {
            this.IsNullable = true;
            this.Sync = true;
        }

        /// <summary>
        /// Copies through the public properties, so the getters shape the copy: a source with a
        /// null alias gives a clone whose TableAlias is string.Empty.
        /// </summary>
        public Column(Column c)
        {
            this.DefaultParameterName = c.DefaultParameterName;
            this.IsNullable = c.IsNullable;
            this.MaximumLength = c.MaximumLength;
            this.Name = c.Name;
            this.Sync = c.Sync;
            this.TableAlias = c.TableAlias;
            this.Type = c.Type;
        }

        public Column(string name, string type)
            : this()
        {
            this.Name = name;
            this.Type = type;
        }

        public Column(string name, string type, string parameterName, bool isNullable, int maximumLength, bool sync)
            : this(name, type)
        {
            this.DefaultParameterName = parameterName;
            this.IsNullable = isNullable;
            this.MaximumLength = maximumLength;
            this.Sync = sync;
        }

        /// <summary>
        /// Sync is not a parameter here, so it keeps the true set by the default constructor.
        /// </summary>
        public Column(string name, string type, string parameterName, bool isNullable = false, int maximumLength = 0)
            : this(name, type)
        {
            this.DefaultParameterName = parameterName;
            this.IsNullable = isNullable;
            this.MaximumLength = maximumLength;
        }

        public Column(string name, Parameter.DataType type, string parameterName, bool isNullable, int maximumLength, bool sync)
            : this(name, Parameter.TypeText(type), parameterName, isNullable, maximumLength, sync)
        {
        }

        public string AliasedName
        {
            get
            {
                // The text is built by StringBuilderExtensions.AppendAliasedColumn from this
                // column, starting from a null builder.
                return StringBuilderExtensions.AppendAliasedColumn((StringBuilder)null, this).ToString();
            }
        }
        object ICloneable.Clone()
        {
            return new Column(this);
        }

        public string Name { get; set; }

        public string DefaultParameterName { get; set; }

        public string Type { get; set; }

        public bool IsNullable { get; set; }

        public int MaximumLength
        {
            get { return this.maximumLength; }
            // Negative lengths are clamped, so setting -5 stores 0.
            set { this.maximumLength = value < 0 ? 0 : value; }
        }

        public bool Sync { get; set; }

        public string TableAlias
        {
            // A null alias reads as string.Empty.
            get { return this.tableAlias ?? string.Empty; }
            set { this.tableAlias = value; }
        }
    }
}
