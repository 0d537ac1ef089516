/*
 * Carries one chip run record between TopazDatabase and its callers. TopazDatabase fills it from a
 * ChipRun table row and sets ChipType, and sometimes ChipDefinitionID, from a matching
 * ChipDefinition. The same object is then passed back to the update methods, which may change
 * Barcode, ChipDefinitionID, StartTime and FIDStartTime in place before writing them.
 */
using System;

namespace IFCApplication
{
    public class ChipRun
    {
        private string barcode = null;
        /// <summary>
        /// Stays null until a matching ChipDefinition's name is copied in, and remains null when no
        /// definition matches.
        /// </summary>
        private string chipType = null;
        private int id;
        private int groupID;
        private string name = null;
        private string description = null;
        /// <summary>
        /// DateTime.MinValue marks "not set": readers store it for a NULL column, and the update
        /// methods replace it with a time ten seconds before the load or FID start.
        /// </summary>
        private DateTime startTime = DateTime.MinValue;
        private DateTime fidStartTime = DateTime.MinValue;
        /// <summary>
        /// The update methods treat only a negative value as unresolved and look it up by barcode
        /// prefix. A newly constructed instance starts at 0, which they write unchanged.
        /// </summary>
        private int chipDefinitionID;

        public string Barcode
        {
            get
            {
                return this.barcode;
            }

            set
            {
                this.barcode = value;
            }
        }

        public string ChipType
        {
            get
            {
                return this.chipType;
                
            }
            set
            {
                this.chipType = value;
            }
        }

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

         public string Description
         {
             get
             {
                 return this.description;
             }
             set
             {
                 this.description = value;
             }
         }

         public DateTime StartTime
         {
             get
             {
                 return this.startTime;
             }
             set
             {
                 this.startTime = value;
             }
         }

         public DateTime FIDStartTime
         {
             get
             {
                 return this.fidStartTime;
             }
             set
             {
                 this.fidStartTime = value;
             }
         }

         public int ChipDefinitionID
         {
             get
             {
                 return this.chipDefinitionID;
             }
             set
             {
                 this.chipDefinitionID = value;
             }
         }
    }
}
