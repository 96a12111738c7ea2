/*
 * Creates and detects three MvvmCross presentation hints attached to view-model requests. Each
 * Create method returns a bundle holding one fixed key mapped to "True", and the matching Has
 * method reports whether a request's presentation values contain that key. Creation and detection
 * share the private constants, so both sides always agree on the key.
 */
using System.Collections.Generic;

using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
	public static class NMPresentationHints
    {
        /// <summary>
        /// The constant values are the bundle keys themselves, so changing one breaks detection of
        /// any hint bundle built with the old value.
        /// </summary>
        private const string ReplaceCurrentViewModelPresentationHint = "ReplaceCurrentViewModelPresentationHint";
        private const string PreventModalPresentationHint = "PreventModalPresentationHint";
        private const string CurrentContextModalPresentationHint = "CurrentContextModalPresentationHint";

        public static IMvxBundle CreateReplaceCurrentViewModelPresentationHint()
        {
            var presentationBundleValues = new Dictionary<string, string>();
            // true.ToString() stores "True", but no method here reads the value back.
            presentationBundleValues.Add(ReplaceCurrentViewModelPresentationHint, true.ToString());
            return new MvxBundle(presentationBundleValues);
        }

        /// <summary>
        /// Only the key's presence counts: a bundle holding "False" under this key still returns
        /// true, and a request with null PresentationValues returns false.
        /// </summary>
        public static bool HasReplaceCurrentViewModelPresentationHint(MvxViewModelRequest request)
        {
            string value;
            if (request.PresentationValues != null &&
                request.PresentationValues.TryGetValue(ReplaceCurrentViewModelPresentationHint, out value))
            {
                return true;
            }
            return false;
        }

        public static IMvxBundle CreatePreventModalPresentationHint()
        {
            var presentationBundleValues = new Dictionary<string, string>();
            presentationBundleValues.Add(PreventModalPresentationHint, true.ToString());
            return new MvxBundle(presentationBundleValues);
        }

        public static bool HasPreventModalPresentationHint(MvxViewModelRequest request)
        {
            string value;
            if (request.PresentationValues != null &&
               request.PresentationValues.TryGetValue(PreventModalPresentationHint, out value))
            {
                return true;
            }
            return false;
        }

        public static IMvxBundle CreateCurrentContextModalPresentationHint()
        {
            var presentationBundleValues = new Dictionary<string, string>();
            presentationBundleValues.Add(CurrentContextModalPresentationHint, true.ToString());
            return new MvxBundle(presentationBundleValues);
        }

        public static bool HasCurrentContextModalPresentationHint(MvxViewModelRequest request)
        {
            string value;
            if (request.PresentationValues != null &&
               request.PresentationValues.TryGetValue(CurrentContextModalPresentationHint, out value))
            {
                return true;
            }
            return false;
        }
    }
}
