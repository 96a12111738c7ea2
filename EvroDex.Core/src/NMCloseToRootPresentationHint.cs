/*
 * Marker hint with no data, which CloseDownToRoot passes to ChangePresentation.
 */
using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
    public class NMCloseToRootPresentationHint : MvxPresentationHint
    {
    }
}
