/*
 * Starts the application: it sets RootViewModel as the first screen, registers service
 * implementations with the MvvmCross container, then loads data in parallel. Initialize runs the
 * base setup, then registration, then loading, because InitializeData resolves services that
 * RegisterServices has just registered. Failures while loading are handed to the exception
 * reporting service instead of being thrown.
 */
using System;
using MvvmCross.Platform.Plugins;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.Platform;
using QuasaDex.Iodd.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Core.Core;
using QuasaDex.Iodd.Csdd;
using System.Threading.Tasks;
using QuasaDex.Iodd.Serialization;
using QuasaDex.Data.Core;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class App : NMApp
	{
		public App()
		{
		}

		 protected override IMvxAppStart CreateAppStart()
        {
            return new MvxAppStart<RootViewModel>();
        }

		/// <summary>
		/// Being async void, this returns to its caller at the first await that does not complete
		/// at once, so the caller does not wait for data loading to finish.
		/// </summary>
		public override async void Initialize()
		{
			base.Initialize();

			this.RegisterServices();

			await this.InitializeData();
		}

		private void RegisterServices()
		{
			// RegisterType gives a new instance on every resolve, while each lazy singleton below
			// is built once, on first resolve, and shared from then on.
			Mvx.RegisterType<IExceptionReportingService, ExceptionReportingService>();
			Mvx.RegisterType<IViewStructureService, ViewStructureService>();
			Mvx.RegisterType<IJsonConverterService, JsonConverterService>();

			Mvx.LazyConstructAndRegisterSingleton<IUserPreferencesService, UserPreferencesService>();
			Mvx.LazyConstructAndRegisterSingleton<IBcpDeviceConnectionService,BcpDeviceConnectionService>();
			Mvx.LazyConstructAndRegisterSingleton<IBcpCommunicationService,BcpCommunicationService>();
			Mvx.LazyConstructAndRegisterSingleton<IBcpValueMappingService, BcpValueMappingService>();
			Mvx.LazyConstructAndRegisterSingleton<ICtxDeviceLoaderService, CtxDeviceLoaderService>();
			Mvx.LazyConstructAndRegisterSingleton<IDeviceTemplateProcessService,DeviceTemplateProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IEditorBuilderService, EditorBuilderService>();
			Mvx.LazyConstructAndRegisterSingleton<IDeviceTemplateDataService, DeviceTemplateDataService>();
			Mvx.LazyConstructAndRegisterSingleton<IFileService, FileService>();
			Mvx.LazyConstructAndRegisterSingleton<IDataContainerService, DataContainerService>();

			Mvx.LazyConstructAndRegisterSingleton<ICsddProcessDataService, CsddProcessDataService>();

			Mvx.LazyConstructAndRegisterSingleton<IProductDataService, ProductDataService>();
			Mvx.LazyConstructAndRegisterSingleton<IProductProcessService, ProductProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IDeviceManagementSessionService, DeviceManagementSessionService>();
		}

		private async Task InitializeData()
		{
			var exceptionReportingService = Mvx.Resolve<IExceptionReportingService>();
			var deviceProcessService = Mvx.Resolve<IDeviceTemplateProcessService>();
			var csddStandardService = Mvx.Resolve<INMCsddStandardService>();
			var productProcessService = Mvx.Resolve<IProductProcessService>();

			// The three tasks are all started before anything is awaited, so they run at the same
			// time. An exception thrown synchronously by one of these calls happens before the try
			// and is not caught by it.
			var initializeDeviceProcessServiceTask = deviceProcessService.Initialize();
			var initializeCsddStandardServiceTask = csddStandardService.Initialize();
			var initializeProductsTask = productProcessService.LoadAll();

			try
			{
				// WhenAll waits for every task, but when several fail, await rethrows only the
				// first exception, so only that one reaches the report below.
				await Task.WhenAll(
					initializeDeviceProcessServiceTask,
					initializeCsddStandardServiceTask,
					initializeProductsTask);
			}
			catch (Exception e)
			{
				exceptionReportingService.ReportException(e);
			}
		}
	}
}
