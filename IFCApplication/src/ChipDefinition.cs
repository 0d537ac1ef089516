/*
 * Holds one chip definition from the database: its ID, its group, its display name and a barcode
 * prefix. TopazDatabase fills these from the ChipDefinition table and picks one for a chip run by
 * comparing the run's group and the start of its barcode with the prefix.
 */
namespace IFCApplication
{
    public class ChipDefinition
    {
         private int id;
        private int groupID;
        private string name = null;
        private string barcodePrefix = null;

        #region Public Properties

        public int ID
        {
             get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }        

         public int GroupID
        {
            get
            {
                return this.groupID;
            }
            set
            {
                this.groupID = value;
            }
        }

         public string Name
         {
             get
             {
                 return this.name;
             }
             set
             {
                 this.name = value;
             }
         }

         /// <summary>
         /// Compared with string.StartsWith against whole barcodes, so a null prefix makes those
         /// lookups throw and an empty prefix matches every barcode.
         /// </summary>
         public string BarcodePrefix
         {
             get
             {
                 return this.barcodePrefix;
             }
             set
             {
                 this.barcodePrefix = value;
             }
         }
        #endregion
    }
}
