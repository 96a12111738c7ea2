/*
 * A plain record of an error: a 16-bit code with a title and a description. The values are set
 * once through the constructor, or left at 0 and null by the empty one.
 */
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ErrorDefinition
    {
        public ErrorDefinition() {}

        public ErrorDefinition(ushort code, string title, string description)
        {
            Code = code;
            Title = title;
            Description = description;
        }

        public ushort Code { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }
    }
}
