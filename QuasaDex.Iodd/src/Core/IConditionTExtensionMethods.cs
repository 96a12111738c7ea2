using System;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public static class IConditionTExtensionMethods
    {
        /// <summary>
        /// A record condition needs a subindex, a variable reference and a record datatype; null
        /// for either input gives false.
        /// </summary>
        public static bool IsValidRecordConditionAndVariableCombination(
            this IConditionT condition,
            IValueDefinition valueDefinition
        )
        {
            return condition != null && valueDefinition != null
                   // The optional subindex is evaluated.
                   && condition.subindexSpecified
                   // and the UserInterfaceRecordItem references a Variable.
                   && valueDefinition.ValueReference is VariableValueReference
                   // And the addressed variable is of datatype RecordT.  
                   && valueDefinition.DatatypeDefinition.Datatype == Datatype.Record;
        }

        /// <summary>
        /// A simple condition is the opposite case: no subindex and a variable that is boolean,
        /// integer or unsigned integer.
        /// </summary>
        public static bool IsValidSimpleConditionAndVariableCombination(
            this IConditionT condition,
            IValueDefinition valueDefinition
        )
        {
            return condition != null && valueDefinition != null
                   // The Condition element does not contain a subindex,
                   && !condition.subindexSpecified
                   // and the UserInterfaceRecordItem references a Variable.
                   // Otherwise, the simple condition is untrue.
                   && valueDefinition.ValueReference is VariableValueReference
                   // The condition is true
                   // if the addressed variable is of Boolean datatype and
                   // has the same value as the value attribute of the Condition element,
                   // interpreted as machine representation
                   // else if the addressed variable is of integer or unsigned integer datatype and
                   // its value is identical with the value of the value attribute
                   // when transformed by the Datatype where present.
                   && (valueDefinition.DatatypeDefinition.Datatype == Datatype.Boolean
                       || valueDefinition.DatatypeDefinition.Datatype == Datatype.Integer
                       || valueDefinition.DatatypeDefinition.Datatype == Datatype.UInteger);
        }
    }
}
