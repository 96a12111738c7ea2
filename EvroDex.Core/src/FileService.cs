/*
 * Reads and writes lists as JSON text files through IMvxFileStore, running each operation on a
 * thread-pool task. Failures are logged with Mvx.Error rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;

namespace EvroDex.Core
{
	public class FileService : IFileService
	{
		private readonly IMvxFileStore _fileStore;
		private readonly IJsonConverterService _jsonConverterService;

		public FileService(IMvxFileStore fileStore, IJsonConverterService jsonConverterService)
		{
			_fileStore = fileStore;
			_jsonConverterService = jsonConverterService;
		}

		/// <summary>
		/// Returns null when the file is missing or when reading or deserializing fails.
		/// </summary>
		public async Task<IList<T>> ReadList<T>(string fileName)
		{
			return await Task.Run(() =>
			{
				string jsonContent;
				IList<T> list = null;
				try
				{
					if (_fileStore.TryReadTextFile(fileName, out jsonContent))
					{
						list = _jsonConverterService.Deserialize<IList<T>>(jsonContent);
					}
				}
				catch (Exception ex)
				{
					Mvx.Error("ERROR: Failed to read list data from {0} with exception: {1}", fileName, ex);
				}
				return list;
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// The returned task completes normally even when serializing or writing fails, so callers
		/// cannot detect a failed save.
		/// </summary>
		public async Task SaveList<T>(IList<T> list, string fileName)
		{
			await Task.Run(() =>
			{
				try
				{
					string data = _jsonConverterService.Serialize(list);
					_fileStore.WriteFile(fileName, data);
				}
				catch (Exception ex)
				{
					Mvx.Error("ERROR: Failed to write data to {0} with exception: {1}", fileName, ex);
				}
			}).ConfigureAwait(false);
		}
	}
}
