/*
 * Maps a raw value to display text using a datatype's specified values. The first rule whose type
 * and value match supplies a text id, which the text service resolves. Values without a matching
 * rule are shown through ToString, and HasTextualRepresentation reports whether a rule would
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class NMValueRepresentationService : INMValueRepresentationService
    {
        private readonly INMCsddDatatypeQueryService _datatypeQueryService;
        private readonly INMTextResolvingService _textResolvingService;

        public NMValueRepresentationService(INMCsddDatatypeQueryService datatypeQueryService,
            INMTextResolvingService textResolvingService)
        {
            _datatypeQueryService = datatypeQueryService;
            _textResolvingService = textResolvingService;
        }

        public bool HasTextualRepresentation(ICtxDevice device, DatatypeDefinition datatypeDefinition, object value)
        {
            return FindMatchingRule(datatypeDefinition.SpecifiedValues, value) != null;
        }

        public string GetTextualRepresentation(ICtxDevice device, DatatypeDefinition datatypeDefinition, object value)
        {
            return GetValueDisplayString(device, value, datatypeDefinition.SpecifiedValues);
        }

        private string GetValueDisplayString(ICtxDevice device, object value, IList<IAbstractValueT> items)
        {
            IAbstractValueT rule = FindMatchingRule(items, value);
            if (rule != null)
            {
                return ResolveTextId(device, rule.Name.textId);
            }

            // For example, with specified values only for 0 and 1, an unsigned value of 2 is shown
            // as "2".
            return value.ToString();
        }

        private IAbstractValueT FindMatchingRule(IList<IAbstractValueT> rules, object value)
        {
            return rules.FirstOrDefault(rule => DoesRuleMatch(rule, value));
        }

        /// <summary>
        /// The rule's own type decides the conversion. Integer rules widen the value with Convert,
        /// while float and boolean rules unbox it directly, which needs the boxed object to be
        /// exactly float or bool.
        /// </summary>
        private bool DoesRuleMatch(IAbstractValueT rule, object value)
        {
            if (rule is IUIntegerValueT)
                return ((IUIntegerValueT)rule).value.Equals(Convert.ToUInt64(value));
            if (rule is IIntegerValueT)
                return ((IIntegerValueT)rule).value.Equals(Convert.ToInt64(value));
            if (rule is IFloat32ValueT)
                return ((IFloat32ValueT)rule).value.Equals((float)value);
            if (rule is IBooleanValueT)
                return ((IBooleanValueT)rule).value.Equals((bool)value);

            // Rule types other than these four never match.
            return false;
        }

        private string ResolveTextId(ICtxDevice device, string id)
        {
            return _textResolvingService.GetTextForId(device, id);
        }
    }
}
