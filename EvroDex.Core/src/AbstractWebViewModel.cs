/*
 * View model for a screen that shows a web page. Url and Title raise change notifications by name
 * when set, so bound views pick up new values, and CloseCommand closes this view model.
 */
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace EvroDex.Core
{
    public class AbstractWebViewModel : FennobexViewModel
    {

        private string _url;
        private string _title;

        public AbstractWebViewModel(IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
            : base(messenger, deviceInfoService)
        {

          


        }

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                this.RaisePropertyChanged("Url");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                this.RaisePropertyChanged("Title");
            }
        }


        /// <summary>
        /// Expression-bodied, so each read builds and returns a new MvxCommand instance.
        /// </summary>
        public IMvxCommand CloseCommand =>
            new MvxCommand(() => Close(this));



    }
}
