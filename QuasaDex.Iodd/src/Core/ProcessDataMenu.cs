/*
 * Submenu that groups the entries of one process data input or output item. Its title is the
 * item's name text, resolved on every read through the text resolving service.
 */
using System.Collections.Generic;
using MvvmCross.Platform;
using QuasaDex.Iodd.Csdd;

namespace QuasaDex.Iodd.Core
{
    public class ProcessDataMenu : IMenuSubMenuEntry
    {
        private readonly INMTextResolvingService _textResolvingService;
        private readonly ICtxDevice _ctxDevice;
        private readonly IProcessDataItemT _processDataInOrOut;

        public ProcessDataMenu(ICtxDevice ctxDevice, IProcessDataItemT processDataInOrOut, IList<IMenuEntry> processDataInOrOutItems)
        {
            _ctxDevice = ctxDevice;
            _processDataInOrOut = processDataInOrOut;
            // A null list is replaced by an empty one, so Items is never null.
            Items = processDataInOrOutItems ?? new List<IMenuEntry>();

            _textResolvingService = Mvx.Resolve<INMTextResolvingService>();
        }

        public string Name
        {
            get
            {
                return _textResolvingService.GetTextForId(_ctxDevice, _processDataInOrOut.Name.textId);
            }
        }

        public IList<IMenuEntry> Items { get; private set; }
    }
}
