/*
 * Holds a single settable resource name for an image, with no other behaviour.
 */
namespace EvroDex.Core
{
	#region Using Directives
	using System;
	#endregion

	public class ImageResource
	{
		#region Constructors
		public ImageResource ()
		{
		}
		#endregion

		#region Public Properties
		public String ResourceName { get; set; }
		#endregion
	}
}
