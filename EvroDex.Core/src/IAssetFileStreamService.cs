/*
 * Turns an asset name into a path, then opens that path as a stream.
 */
using System.IO;

namespace EvroDex.Core
{
	public interface IAssetFileStreamService
	{
		string PathForAssetWithName(string assetName);

		Stream Open(string assetPath);
	}
}
