/*
 * One field, sub-field and value of system information, which toStringList turns into a three-cell
 * table row.
 */
using System.Collections.Generic;

namespace ManagedTDK.Interfaces
{

    public class SystemInformationItem
    {
        private string field;
        private string subField;
        private string value;

        public string Field
        {
            get { return field; }
            set { field = value; }
        }
        public string SubField
        {
            get { return subField; }
            set { subField = value; }
        }
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Cells come in Field, SubField, Value order, and unset members give null cells. It is
        /// virtual so a subclass can change the row.
        /// </summary>
        public virtual List<string> toStringList() 
        {
            List<string> row = new List<string>();

            row.Add(Field);
            row.Add(SubField);
            row.Add(Value);

            return row;
        }
    }

}
