using System.Collections.Generic;

namespace StateMachine
{
	/// <summary>
	/// A boolean condition works like a boolean operator: it can invert the condition
	/// and aggregate different state machine conditions according to the operator.
	/// </summary>
	public class BooleanCondition : Condition
	{
		BooleanConditionOperator booleanOperator;
		public BooleanConditionOperator BooleanOperator
		{
			get { return booleanOperator; }
			set { booleanOperator = value; }
		}

		List<Condition> expressions = new List<Condition>();
		public List<Condition> Expressions
		{
			get { return expressions; }
		}

		public BooleanCondition(BooleanConditionOperator booleanOperator)
		{
			this.booleanOperator = booleanOperator;
		}

        /// <summary>
        /// An empty expression list evaluates to false for both operators, so an empty AND is not
        /// treated as vacuously true.
        /// </summary>
        public override bool Evaluate(StateMachineEnvironment environment)
        {
            if(expressions.Count == 0)
            {
                return false;
            }

            // The seed is the identity of the operator: true for AND, false for OR, so the first
            // expression alone decides the running value.
            bool val = booleanOperator == BooleanConditionOperator.AND; // is &&?; AND -> true, OR -> false, later on: AND aggregates negative, OR positive

            foreach(Condition expression in expressions)
            {
                if(booleanOperator == BooleanConditionOperator.AND)
                {
                    // Evaluation stops at the first false for AND and the first true for OR, so
                    // later expressions with side effects may never run.
                    val = val & expression.Evaluate(environment);
                    // We can skip evaluating the rest, since we already know it would be false.
                    if (!val)
                    {
                        return false;
                    }
                }
                else
                {
                    val = val | expression.Evaluate(environment);
                    // We can skip evaluating the rest, since we already know it would be true.
                    if(val)
                    {
                        return true;
                    }
                }
            }
            return val;
        }
	}
}
