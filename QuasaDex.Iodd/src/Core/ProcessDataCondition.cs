/*
 * A value type pairing a variable reference with an integer value that the variable must hold. Two
 * conditions are equal when variable id, subindex and value all match. Equals also accepts a
 * condition read from the device description. The hash is built from the same three parts, so
 * equal conditions hash alike.
 */
using System;

namespace QuasaDex.Iodd.Core
{
    public struct ProcessDataCondition
    {
        public ProcessDataCondition(VariableValueReference variableValueReference, int valueToMatch)
            : this()
        {
            VariableValueReference = variableValueReference;
            ValueToMatch = valueToMatch;
        }

        public VariableValueReference VariableValueReference { get; private set; }
        public int ValueToMatch { get; private set; }

        public static bool operator ==(ProcessDataCondition a, ProcessDataCondition b) 
        {
            // Ordinal id comparison; two conditions without a variable reference both give null
            // here and are equal when their values match.
            if (string.Equals(a.VariableValueReference?.VariableId, b.VariableValueReference?.VariableId) &&
                a.VariableValueReference?.SubIndex == b.VariableValueReference?.SubIndex)
            {
                return (a.ValueToMatch.Equals(b.ValueToMatch));
            }

            return false;
        }

        /// <summary>
        /// Gives exactly the negation of == for every pair.
        /// </summary>
        public static bool operator !=(ProcessDataCondition a, ProcessDataCondition b)
        {
            if (string.Equals(a.VariableValueReference?.VariableId, b.VariableValueReference?.VariableId) &&
                a.VariableValueReference?.SubIndex == b.VariableValueReference?.SubIndex)
            {
                return !(a.ValueToMatch.Equals(b.ValueToMatch));
            }

            return true;
        }

        public override bool Equals(object obj) 
        {
            if (obj is ProcessDataCondition)
            {
                return (this == (ProcessDataCondition)obj);
            }
            else if (obj is IConditionT) 
            {
                var condition = obj as IConditionT;

                // A subindex on this condition requires the description condition to specify the
                // same subindex; without one, the description condition must specify none. For
                // example, id X with subindex 2 and value 1 matches a description condition for X
                // with subindex 2 and value 1, but not one for X without a subindex.
                if (VariableValueReference?.SubIndex != null)
                {
                    if (string.Equals(VariableValueReference?.VariableId, condition.variableId) &&
                        (condition.subindexSpecified && VariableValueReference.SubIndex == condition.subindex)) 
                    {
                        // The description's value is cast to int before the comparison.
                        return (ValueToMatch.Equals((int)condition.value));
                    }
                }
                else if (string.Equals(VariableValueReference?.VariableId, condition.variableId) &&
                        (!condition.subindexSpecified)) 
                {
                    return (ValueToMatch.Equals((int)condition.value));
                }

                return false;
            }
            return false;
        }
    
        public override int GetHashCode()
        {
            // For id X, subindex 3 and value 5 the hashed string is "X-3-5"; without a subindex it
            // is "X-null-5".
            var subIndex = VariableValueReference.SubIndex != null ? string.Format("{0}", VariableValueReference.SubIndex) : "null";
            return (string.Format("{0}-{1}-{2}", VariableValueReference.VariableId, subIndex, ValueToMatch)).GetHashCode();
        }
        
        public override string ToString()
        {
            // The reference is printed through its own ToString.
            return string.Format("[ProcessDataCondition: IndexDefinition={0}, ValueToMatch={1}]", VariableValueReference, ValueToMatch);
        }
    }
}
