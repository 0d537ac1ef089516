/*
 * Holds a chip-life configuration, a wash limit and a list of named stages, where GetStageOrder
 * maps a stage name to its configured Order.
 */
using System;
using System.Collections.Generic;
namespace IFCInterface
{
	[Serializable]
	public class ChipWashStageDefinition
	{
		string name;
		int order;           // starting from 1

		public string Name { get { return name; } set { name = value; } }
		public int Order { get { return order; } set { order = value; } }
	}

	[Serializable]
	public class ChipLifeDefinition
	{
		string name;
		int maxWashAllowed;
		List<ChipWashStageDefinition> stages;
		public string Name { get { return name; } set { name = value; } }
		public int MaxWashAllowed { get { return maxWashAllowed; } set { maxWashAllowed = value; } }
		public List<ChipWashStageDefinition> Stages { get { return stages; } set { stages = value; } }

		public int GetStageOrder(string name)
		{
			// Stages has no initializer, so this loop throws NullReferenceException until the list
			// is assigned; the match ignores case, and the first matching stage wins if names
			// repeat.
			foreach (ChipWashStageDefinition st in stages)
			{
				if (String.Compare(st.Name, name, true) == 0)
				{
					return st.Order;
				}
			}

			throw new ArgumentOutOfRangeException(String.Format("Chip wash stage {0} does not exist in configuration file", name));
		}
	}

	
}
