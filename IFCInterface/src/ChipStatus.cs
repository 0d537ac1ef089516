namespace IFCInterface
{
	/// <summary>
	/// Not serializable; it is kept only at run time.
	/// </summary>
	public class ChipStatus
	{
		string serials;
		bool isPrimed;
		bool isLoaded;
		bool readError;
		string lastError;
		int currentWash;
		int maxWashAllowed;
		ChipWashStageDefinition currentStage = new ChipWashStageDefinition();
		int totalChipWashStages;
		int expireDate;
		int expireMonth;
		int expireYear;
		int scriptIndex;
		bool newWash;

		public string Serials { get { return serials; } set { serials = value; } }
		public bool IsPrimed { get { return isPrimed; } set { isPrimed = value; } }
		public bool IsLoaded { get { return isLoaded; } set { isLoaded = value; } }
		public bool ReadError { get { return readError; } set { readError = value; } }
		public string LastError { get { return lastError; } set { lastError = value; } }
		public int CurrentWash { get { return currentWash; } set { currentWash = value; } }
		public int MaxWashAllowed { get { return maxWashAllowed; } set { maxWashAllowed = value; } }
		public ChipWashStageDefinition CurrentStage { get { return currentStage; } set { currentStage = value; } }
		public int TotalChipWashStages { get { return totalChipWashStages; } set { totalChipWashStages = value; } }
		public int ExpireDate { get { return expireDate; } set { expireDate = value; } }
		public int ExpireMonth { get { return expireMonth; } set { expireMonth = value; } }
		public int ExpireYear { get { return expireYear; } set { expireYear = value; } }
		public int ScriptIndex { get { return scriptIndex; } set { scriptIndex = value; } }
		public bool NewWash { get { return newWash; } set { newWash = value; } }

		public int GetScriptIndex()
		{
			// Script numbering is 1 prime, 2 load, 3 and up for wash stages (stage order plus 2),
			// and -1 for nothing to run.
			int index = -1;		// -1 indicates do not run any script

			// wash exceeds maximum allowed
			if (currentWash > maxWashAllowed)
			{
				index = -1;
				scriptIndex = index;
				return index;
			}

			// wash equals to maximum allowed and has been primed, loaded and run with last stage ( = total number of chip wash stages)
			if (currentWash == maxWashAllowed && isPrimed && isLoaded && currentStage.Order == totalChipWashStages)
			{
				index = -1;
				scriptIndex = index;
				return index;
			}

			// start out from blank status: no priming, not loaded
			index = 1;

			// At least once wash has been run
			if (!newWash)
			{
				if (isPrimed) index++;
				if (isLoaded) index++;

				// Now it has been primed or loaded, depends on what stage current wash is doing:
				if (index > 2)
				{
					// Primed and loaded gives 3 plus the current stage order, e.g. stage 1 done
					// gives index 4, which runs stage 2.
					index = index + currentStage.Order;
				}
			}
			else		// It is a new wash
			{
				// depends on current status
				if(currentWash == maxWashAllowed)		// There is no more priming or other stages allowed, 
				{
					index = -1;
					scriptIndex = index;
					return index;
				}
				else
				{
					// A new wash skips priming and loading and starts at the first stage; NewWash
					// is cleared as a side effect.
					index = 3;
					newWash = false;
				}
			}

			scriptIndex = index;
			return index;
		}


		/// <summary>
		/// UpdateChipStatus
		/// 
		///		This method updates the chip status after it has been run with a script
		/// </summary>
		public void UpdateChipStatus()
		{
			// Total number of actions (priming, loading, run stages) that the chip can do in a wash cycle
			int numOfActions = 2 + totalChipWashStages;

			int tempIndex;


			// An index past the last stage script (2 plus total stages) ends the wash: the count
			// goes up, the stage resets, and priming is recorded.
			if (scriptIndex >= numOfActions)
			{
				// Current wash actions have been completed
				currentWash++;
				currentStage.Order = 0;
				tempIndex = 1;
			}
			else
			{
				tempIndex = scriptIndex;
			}

			// Once the count goes beyond the maximum, no flags change, but ScriptIndex is still
			// updated.
			if (currentWash <= MaxWashAllowed)
			{
				switch (tempIndex)
				{
					case 1:		// Prime
						isPrimed = true;
						isLoaded = false;
						break;

					case 2:		// Load
						isPrimed = true;
						isLoaded = true;
						break;

					default:	// Run stages
						if (tempIndex > 2)
						{
							// Script index 3 maps to stage order 1.
							currentStage.Order = tempIndex - 2;
						}
						break;
				}
			}

			scriptIndex = tempIndex;
		}
	}
}
