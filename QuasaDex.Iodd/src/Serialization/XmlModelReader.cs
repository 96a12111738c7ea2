/*
 * Builds an object graph from XML in one recursive pass: Read loads the whole stream into an
 * XElement tree, and ReadObject turns each element into an instance of the resolved type.
 * ReadObject asks ReadMember for every mapped property. ReadMember either parses an attribute's
 * text through ParseScalar or hands the matching child elements to ReadElements, which calls
 * ReadObject again for each child. A null from any of these means the member is absent, so the
 * property keeps its default. The only state shared between calls is the per-type property cache,
 * held in a ConcurrentDictionary; everything else lives in locals.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Serialization
{
    /// <summary>
    /// Reads description XML into the model classes by following their own System.Xml.Serialization
    /// attributes. Unlike XmlSerializer it accepts members typed by interface: the class to build
    /// comes from the Type given in [XmlElement]/[XmlArrayItem], or from xsi:type among the
    /// [XmlInclude]s of that class. Names are matched by local name, XML namespaces are ignored, and
    /// elements or attributes the model does not map are skipped.
    /// </summary>
    internal static class XmlModelReader
    {
        private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Filled lazily per type by ReadObject and never cleared, so the reflection over a model
        /// class runs once per process.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> MappedProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// The whole document is loaded into memory before anything is built; malformed XML throws
        /// from XElement.Load and nothing is returned.
        /// </summary>
        public static object Read(Stream stream, Type rootType)
        {
            return ReadObject(XElement.Load(stream), rootType);
        }

        private static object ReadObject(XElement element, Type declaredType)
        {
            Type type = ResolveXsiType(element, declaredType);
            // Scalars can arrive as elements too, such as a string member with text content;
            // element.Value joins all descendant text before parsing.
            if (IsScalar(type))
            {
                return ParseScalar(element.Value, type);
            }

            // The second argument lets non-public constructors be used. A member declared as an
            // interface or abstract class that has no Type in its attribute and no xsi:type
            // reaches this call unchanged, and the call throws.
            object target = Activator.CreateInstance(type, true);
            // Inherited public properties are included. Read-only ones and those marked XmlIgnore,
            // such as the xxxSpecified flags and accessRightsEnumValue, are left out, so the flags
            // are set only by the step below.
            PropertyInfo[] properties = MappedProperties.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && !p.IsDefined(typeof(XmlIgnoreAttribute))).ToArray());

            foreach (PropertyInfo property in properties)
            {
                object value = ReadMember(element, property, target);
                if (value != null)
                {
                    // For a ProcessDataInfoT element with gradient="0.5", gradient becomes 0.5m
                    // and gradientSpecified becomes true; without the attribute both stay at 0 and
                    // false.
                    property.SetValue(target, value);
                    // Optional members tell through their xxxSpecified companion that they were present.
                    PropertyInfo specified = type.GetProperty(property.Name + "Specified");
                    if (specified != null)
                    {
                        specified.SetValue(target, true);
                    }
                }
            }

            return target;
        }

        private static object ReadMember(XElement element, PropertyInfo property, object target)
        {
            var attribute = property.GetCustomAttribute<XmlAttributeAttribute>();
            if (attribute != null)
            {
                string name = NameOr(attribute.AttributeName, property.Name);
                // Attributes in the xsi namespace are excluded, so xsi:type never fills a property
                // that happens to be named type.
                XAttribute xmlAttribute = element.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName != XsiNamespace);
                return xmlAttribute == null ? null : ParseScalar(xmlAttribute.Value, property.PropertyType);
            }

            // For arrays this per-item type is used whenever an attribute names no Type.
            Type itemType = property.PropertyType.IsArray ? property.PropertyType.GetElementType() : property.PropertyType;

            // [XmlArrayItem]: the items sit inside a wrapper element named after the property.
            XmlArrayItemAttribute[] arrayItems = property.GetCustomAttributes<XmlArrayItemAttribute>().ToArray();
            if (arrayItems.Length > 0)
            {
                XElement wrapper = element.Elements().FirstOrDefault(e => e.Name.LocalName == property.Name);
                // The dictionary maps each item element name to its class; two entries that
                // resolve to the same name make ToDictionary throw.
                return wrapper == null ? null : ReadElements(wrapper, property, target,
                    arrayItems.ToDictionary(a => NameOr(a.ElementName, TypeName(a.Type ?? itemType)), a => a.Type ?? itemType));
            }

            // [XmlElement]s: one element, a repeated element (arrays) or a choice between element names.
            XmlElementAttribute[] elements = property.GetCustomAttributes<XmlElementAttribute>().ToArray();
            // A property with no mapping attribute is read as a child element named after the
            // property. For ProcessDataRefT.Items the map is ProcessDataInfo to ProcessDataInfoT
            // and ProcessDataRecordItemInfo to ProcessDataRecordItemInfoT, so a parent holding one
            // of each gives a two-item IProcessDataInfoT array in document order.
            return ReadElements(element, property, target, elements.Length == 0
                ? new Dictionary<string, Type> { { property.Name, itemType } }
                : elements.ToDictionary(e => NameOr(e.ElementName, property.Name), e => e.Type ?? itemType));
        }

        private static object ReadElements(XElement parent, PropertyInfo property, object target, Dictionary<string, Type> elementTypes)
        {
            // Only direct children count, and children whose names are not in the map are skipped.
            List<XElement> children = parent.Elements().Where(e => elementTypes.ContainsKey(e.Name.LocalName)).ToList();
            // An absent list therefore leaves the property null rather than an empty array.
            if (children.Count == 0)
            {
                return null;
            }
            // A single-valued member takes the first matching child; any later matches are
            // ignored.
            if (!property.PropertyType.IsArray)
            {
                return ReadObject(children[0], elementTypes[children[0].Name.LocalName]);
            }

            Array values = Array.CreateInstance(property.PropertyType.GetElementType(), children.Count);
            for (int i = 0; i < children.Count; i++)
            {
                values.SetValue(ReadObject(children[i], elementTypes[children[i].Name.LocalName]), i);
            }

            // [XmlChoiceIdentifier]: the named member records, per item, the element name it came from.
            var choice = property.GetCustomAttribute<XmlChoiceIdentifierAttribute>();
            if (choice != null)
            {
                // The choice array is written straight onto the target here, inside ReadMember,
                // while the item array is set afterwards by ReadObject. Each entry is parsed as an
                // enum from the element's name, matched through its XmlEnum names.
                PropertyInfo choiceProperty = target.GetType().GetProperty(choice.MemberName);
                Type choiceType = choiceProperty.PropertyType.GetElementType();
                Array choices = Array.CreateInstance(choiceType, children.Count);
                for (int i = 0; i < children.Count; i++)
                {
                    choices.SetValue(ParseScalar(children[i].Name.LocalName, choiceType), i);
                }
                choiceProperty.SetValue(target, choices);
            }

            return values;
        }

        /// <summary>
        /// With xsi:type present, the search is breadth-first over declaredType and, transitively,
        /// every type its XmlInclude attributes list; the Contains check keeps types that include
        /// each other from looping.
        /// </summary>
        private static Type ResolveXsiType(XElement element, Type declaredType)
        {
            XAttribute xsiType = element.Attribute(XName.Get("type", XsiNamespace));
            if (xsiType == null)
            {
                return declaredType;
            }

            // Drops a namespace prefix: "q1:UIntegerValueT" gives "UIntegerValueT". With no colon
            // IndexOf returns -1, so the whole value is kept. The prefix is never resolved to a
            // namespace.
            string name = xsiType.Value.Substring(xsiType.Value.IndexOf(':') + 1);
            var candidates = new List<Type> { declaredType };
            for (int i = 0; i < candidates.Count; i++)
            {
                if (TypeName(candidates[i]) == name)
                {
                    return candidates[i];
                }
                candidates.AddRange(candidates[i].GetCustomAttributes<XmlIncludeAttribute>().Select(a => a.Type).Where(t => !candidates.Contains(t)).ToList());
            }

            throw new InvalidOperationException(string.Format("xsi:type {0} is not an XmlInclude of {1}", name, declaredType.Name));
        }

        private static bool IsScalar(Type type)
        {
            // decimal and DateTime are not primitive in .NET, hence listed separately; bool, char
            // and all the integer and floating types are covered by IsPrimitive.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        private static object ParseScalar(string text, Type type)
        {
            // Strings are returned untrimmed; only the Convert path at the end trims.
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsArray)
            {
                // xsd list types: items separated by white space.
                string[] parts = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                // Empty or all-whitespace text gives a zero-length array. Each part is parsed by
                // recursing with the element type.
                Array values = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    values.SetValue(ParseScalar(parts[i], type.GetElementType()), i);
                }
                return values;
            }
            if (type.IsEnum)
            {
                // Matching is exact and case-sensitive, against the XmlEnum name or, when a field
                // has none, the field name.
                FieldInfo field = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => NameOr(f.GetCustomAttribute<XmlEnumAttribute>()?.Name, f.Name) == text);
                if (field == null)
                {
                    throw new FormatException(string.Format("'{0}' is not a value of {1}", text, type.Name));
                }
                return field.GetValue(null);
            }
            if (type == typeof(bool))
            {
                // XmlConvert accepts the xsd forms, so "1" and "0" are read as well as "true" and
                // "false".
                return XmlConvert.ToBoolean(text);
            }
            if (type == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
            // The invariant culture makes "0.25" parse as 0.25m on any machine. Out-of-range text
            // throws: "300" for a byte such as ConditionT.subindex raises OverflowException.
            return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
        }

        private static string TypeName(Type type)
        {
            // Only an XmlType declared on the class itself counts. An XmlType without a TypeName,
            // as on the model classes, falls back to the CLR class name.
            return NameOr(type.GetCustomAttribute<XmlTypeAttribute>(false)?.TypeName, type.Name);
        }

        private static string NameOr(string name, string fallback)
        {
            // Null and empty names both fall back, which covers attributes whose name arguments
            // were left out.
            return string.IsNullOrEmpty(name) ? fallback : name;
        }
    }
}
