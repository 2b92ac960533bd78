/*
 * Keeps one print configuration inside a WinForms list row, storing each IPrintConfig value as the
 * text of a subitem so the row's columns and the configuration are the same data. Each property
 * reads or writes the subitem at its ConfigItems position, numbers are kept as text and parsed
 * back on read, and CopyPrintConfig fills a row from any other IPrintConfig through those same
 * setters.
 */
using System.Collections.Generic;
using System.Management;
using Elledor.Common.BadgePrinting.Properties;
using Message = Elledor.App.Common.Validate.Interfaces.IUIMessage;
using System.Windows.Forms;

namespace Elledor.Common.BadgePrinting
{
    internal class PrintConfigListViewItem : ListViewItem, IPrintConfig
    {
        private enum ConfigItems
        {
            // NOTE: This enum is to be used to index onto the config item!
            Name,
            Design,
            Printer,
            Project,
            NumCopies,
            StartRecord,
            ManagedPrintOptions
        }

        /// <summary>
        /// Must equal the number of ConfigItems values and the number of subitems after the
        /// constructor runs.
        /// </summary>
        public const int SubItemCount = 7;

        public PrintConfigListViewItem()
        {
            // AddRange appends after the ListViewItem's own text subitem, so index 0 is that
            // built-in subitem and holds the Name. Copies and StartRecord default to "1".
            SubItems.AddRange(new string[] { Resources.StrNoDesign, string.Empty, string.Empty, "1", "1", string.Empty });
        }

        public PrintConfigListViewItem(IPrintConfig config)
            : this()
        {
            // Runs after this() has created all subitems, because every setter indexes into
            // SubItems and needs the full set to exist.
            CopyPrintConfig(config);
        }

        #region IPrintConfig Members

        public string PrintConfigName
        {
            get
            {
                return SubItems[(int)ConfigItems.Name].Text;
            }

            set
            {
                SubItems[(int)ConfigItems.Name].Text = value;
                // Name is the ListViewItem key, so setting it too lets the owning ListView's item
                // collection look the row up by the configuration name.
                Name = value;
            }
        }

        public string BadgePrinter
        {
            get
            {
                return SubItems[(int)ConfigItems.Printer].Text;
            }

            set
            {
                SubItems[(int)ConfigItems.Printer].Text = value;
            }
        }

        public string BadgeProject
        {
            get
            {
                return SubItems[(int)ConfigItems.Project].Text;
            }

            set
            {
                SubItems[(int)ConfigItems.Project].Text = value;
            }
        }

        public string BadgeDesign
        {
            get
            {
                var text = SubItems[(int)ConfigItems.Design].Text;
                // The placeholder text stands for no design, so it reads back as an empty string;
                // together with the setter, null or "" are stored as StrNoDesign and returned as
                // "".
                return text == Resources.StrNoDesign ? string.Empty : text;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                    SubItems[(int)ConfigItems.Design].Text = Resources.StrNoDesign;
                else
                    SubItems[(int)ConfigItems.Design].Text = value;
            }
        }

        public int Copies
        {
            get
            {
                int copies;
                // Text that does not parse, for example an empty or hand-edited cell, falls back
                // to 1, the same value the constructor stores.
                if (int.TryParse(SubItems[(int)ConfigItems.NumCopies].Text, out copies))
                    return copies;
                else
                    return 1;
            }

            set
            {
                SubItems[(int)ConfigItems.NumCopies].Text = value.ToString();
            }
        }

        public int StartingRecordNumber
        {
            get
            {
                int startrecnum;
                if (int.TryParse(SubItems[(int)ConfigItems.StartRecord].Text, out startrecnum))
                    return startrecnum;
                else
                    return 1;
            }

            set
            {
                SubItems[(int)ConfigItems.StartRecord].Text = value.ToString();
            }
        }

        public string ManagedOptions
        {
            get
            {
                return SubItems[(int)ConfigItems.ManagedPrintOptions].Text;
            }

            set
            {
                SubItems[(int)ConfigItems.ManagedPrintOptions].Text = value;
            }
        }

        public void CopyPrintConfig(IPrintConfig config)
        {
            // Every value goes through this class's setters, so an empty design becomes the
            // placeholder and the numbers are stored as their ToString text.
            this.BadgeDesign = config.BadgeDesign;
            this.BadgePrinter = config.BadgePrinter;
            this.BadgeProject = config.BadgeProject;
            this.PrintConfigName = config.PrintConfigName;
            this.Copies = config.Copies;
            this.StartingRecordNumber = config.StartingRecordNumber;
            this.ManagedOptions = config.ManagedOptions;
        }

        #endregion
    }
}
