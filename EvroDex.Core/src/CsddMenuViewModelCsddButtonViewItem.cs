/*
 * Menu title item that also carries the CsddButton it represents.
 */
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
    public class CsddMenuViewModelCsddButtonViewItem : CsddMenuViewModelTitleViewItem
    {
        public CsddButton CsddButton { get; set; }
    }
}
