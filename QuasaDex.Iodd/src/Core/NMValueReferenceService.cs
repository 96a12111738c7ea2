/*
 * Creates value references for variables and process data, and rebuilds them from their unique id
 * strings. Variable references carry the variable's id, index and an optional subindex. Process
 * data references carry the process data id, the direction and the id of the item for that
 * direction.
 */
using QuasaDex.Iodd.Csdd;
using System;

namespace QuasaDex.Iodd.Core
{
    public class NMValueReferenceService : INMValueReferenceService
    {
        public IValueReference GetValueReference(IVariableT variable, byte? subIndex = null)
        {
            return new VariableValueReference(variable.id, variable.index, subIndex);
        }

        public IValueReference GetValueReference(IProcessDataT processData, ProcessDataType type)
        {
            string processDataItemId;

            switch (type)
            {
                case ProcessDataType.ProcessDataIn:
                    processDataItemId = processData.ProcessDataIn != null ? processData.ProcessDataIn.id : null;
                    break;

                // Any type other than ProcessDataIn is treated as the output side; the item id
                // stays null when that side is absent.
                default:
                    processDataItemId = processData.ProcessDataOut != null ? processData.ProcessDataOut.id : null;
                    break;
            }

            return new ProcessDataValueReference(processData.id, type, processDataItemId);
        }

        public IValueReference GetValueReference(string valueReferenceUniqueId)
        {
            VariableValueReference variableValueReference;

            // The variable form is tried first, so a string both parsers accept becomes a variable
            // reference.
            if (VariableValueReference.TryParse(valueReferenceUniqueId, out variableValueReference))
            {
                return variableValueReference;
            }

            ProcessDataValueReference processDataValueReference;

            if (ProcessDataValueReference.TryParse(valueReferenceUniqueId, out processDataValueReference))
            {
                return processDataValueReference;
            }

            // Reached by any string that neither parser accepts; the message includes the string.
            throw new UnknownValueReferenceUniqueIdException("Cannot parse '" + valueReferenceUniqueId + "' into an IValueReference implementation");
        }
    }

    public class UnknownValueReferenceUniqueIdException : Exception
    {
        public UnknownValueReferenceUniqueIdException(string message) : base(message)
        {
        }
    }
}
