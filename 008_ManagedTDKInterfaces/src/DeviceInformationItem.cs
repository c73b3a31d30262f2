/*
 * Holds one device information entry and its optional bit-level sub-entries, and flattens them
 * into rows of strings for a table. DeviceInformationItem carries a word range, description,
 * value, type and a list of DeviceInformationItemBit. Its toStringList emits its own row first and
 * then asks each bit for one row, so the result always has at least one row.
 */
using System.Collections.Generic;


namespace ManagedTDK.Interfaces
{
    public class DeviceInformationItem
    {
        private uint wordLow = 0;
        private uint wordHigh = 0;
        private string description;
        private string value;
        private string type;
        private List<DeviceInformationItemBit> bits = new List<DeviceInformationItemBit>();


        /// <summary>
        /// The strings start empty rather than null, so the item row built by toStringList never
        /// holds a null cell for Description or Value.
        /// </summary>
        public DeviceInformationItem()
        {
            WordLow = 0;
            WordHigh = 0;
            Description = "";
            Value = "";
            Type = "";
        }

        public uint WordLow
        {
            get { return wordLow; }
            set { wordLow = value; }
        }

        public uint WordHigh
        {
            get { return wordHigh; }
            set { wordHigh = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public List<DeviceInformationItemBit> Bits
        {
            get { return bits; }
            set { bits = value; }
        }

        /// <summary>
        /// Rows differ in width. The item row has four cells (WordLow, WordHigh, Description,
        /// Value), each bit row has three, and Type appears in neither. With two bits the result is
        /// three rows; a null or empty Bits list gives the item row alone.
        /// </summary>
        public List<List<string>> toStringList()
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> itemRow = new List<string>();

            itemRow.Add(WordLow.ToString());
            itemRow.Add(WordHigh.ToString());
            itemRow.Add(Description);
            itemRow.Add(Value);

            rows.Add(itemRow);
            if (Bits != null && Bits.Count > 0)
            {
                foreach (var item in Bits)
                {
                    rows.Add(item.toStringList());
                }
            }

            return rows;
        }
    }

    public class DeviceInformationItemBit
    {

        private uint bitLow;
        private uint bitHigh;
        private string description;
        private string value;
        private string name;
        private string type;

        /// <summary>
        /// Unlike DeviceInformationItem, no defaults are set here, so every string stays null and
        /// BitLow and BitHigh stay 0 until assigned.
        /// </summary>
        public DeviceInformationItemBit()
        {

        }

        public uint BitLow
        {

            get { return this.bitLow; }
            set { this.bitLow = value; }

        }
    
       

        public uint BitHigh
        {

            get { return this.bitHigh; }
            set { this.bitHigh = value; }

        }
    
        public string Description
        {

            get { return this.description; }
            set { this.description = value; }

        }
    
        public string Value
        {

            get { return this.value; }
            set { this.value = value; }

        }
    
        public string Name
        {

            get { return this.name; }
            set { this.name = value; }

        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public List<string> toStringList()
        {
            List<string> row = new List<string>();

            // A blank first cell sets the bit row apart from the item row above it. BitLow and
            // BitHigh are not output, and with Name and Description both null the middle cell is "
            // - ".
            row.Add("");
            row.Add(Name + " - " + Description);
            row.Add(Value);

            return row;
        }
    }
}
