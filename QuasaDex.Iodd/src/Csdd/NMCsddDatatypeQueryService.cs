/*
 * Resolves datatype definitions and raw datatype nodes by id. It looks first in the device's own
 * datatype collection, then in the loaded standard CSDD, and throws IdNotFoundException when
 * neither has the id. Inline datatypes are wrapped directly, while datatype references go through
 * the same id lookup. The standard service must already hold a loaded CtxStandard before any
 * lookup runs.
 */
using QuasaDex.Iodd.Core;
using System.Collections.Generic;
using System.Linq;

namespace QuasaDex.Iodd.Csdd
{
	/// <summary>
	/// Handler for getting the collection of the datatype definitions out of a standard CSDD
	/// </summary>
	public class NMCsddDatatypeQueryService : INMCsddDatatypeQueryService
	{
		private readonly INMCsddStandardService _csddStandardService;

		public NMCsddDatatypeQueryService(INMCsddStandardService csddStandardService)
		{
			_csddStandardService = csddStandardService;
		}

		/// <summary>
		/// Device definitions win over standard ones when both use the same id. Ids are compared
		/// ordinally and case-sensitively.
		/// </summary>
		public DatatypeDefinition GetDatatypeDefinitionForId(ICtxDevice device, string id)
		{
			var datatypeDefinition = GetDatatypeDefinition(device, id);
			if (datatypeDefinition != null)
			{
				return datatypeDefinition;
			}

			var stdDatatypeDefinition = GetDatatypeDefinition(_csddStandardService.CtxStandard, id);
			if (stdDatatypeDefinition != null)
			{
				return stdDatatypeDefinition;
			}
			throw new IdNotFoundException(string.Format("Datatype with Id {0} not found.", id));
		}

		public DatatypeDefinition GetDatatypeDefinitionForDatatypeOrDatatypeRef(ICtxDevice ctxDevice, object datatypeOrDatatypeRef)
		{
			DatatypeDefinition datatypeDefinition = null;

			// A direct reference to a datatype
			var datatype = datatypeOrDatatypeRef as IDatatypeT;
			if (datatype != null)
			{
				datatypeDefinition = new DatatypeDefinition(ctxDevice, datatype, null);
			}

			// A reference to a datatype via id
			var datatypeRef = datatypeOrDatatypeRef as IDatatypeRefT;
			// An object that is neither a datatype nor a reference gives null, but a reference
			// with an unknown id throws.
			if (datatypeRef != null)
			{
				datatypeDefinition = GetDatatypeDefinitionForId(ctxDevice, datatypeRef.datatypeId);
			}

			return datatypeDefinition;
		}

		public Datatype GetDatatypeForDatatypeOrDatatypeRef(ICtxDevice ctxDevice, object datatypeOrDatatypeRef)
		{
			var datatypeRef = datatypeOrDatatypeRef as IDatatypeRefT;
			if (datatypeRef != null)
			{
				// GetDatatypeSourceForId throws for unknown ids and never returns null. So the
				// fallback on the raw object is reached only for inputs that are not references.
				var datatypeSource = GetDatatypeSourceForId(ctxDevice, datatypeRef.datatypeId);
				if (datatypeSource != null)
				{
					// the referenced variant might be a simple type
					return datatypeSource.ToDatatype();
				}
			}

			return datatypeOrDatatypeRef.ToDatatype();
		}

		public IDatatypeT GetDatatypeSourceForId(ICtxDevice device, string id)
		{
			var datatype = GetDatatypeSource(device.ProfileBody, id);
			if (datatype != null)
			{
				return datatype;
			}

			var stdDatatypeSource = GetDatatypeSource(_csddStandardService.CtxStandard.ProfileBody, id);
			if (stdDatatypeSource != null)
			{
				return stdDatatypeSource;
			}
			throw new IdNotFoundException(string.Format("Datatype with Id {0} not found.", id));
		}

		#region "Private methods"

		private IList<IDatatypeT> GetAllDatatypes(IProfileBodyT body)
		{
			return body.DeviceFunction.DatatypeCollection.Datatype;
		}

		private DatatypeDefinition GetDatatypeDefinition(ICtxDevice device, string id)
		{
			// Each call creates a new DatatypeDefinition wrapper, so repeated lookups of one id
			// return distinct objects.
			var datatype = GetAllDatatypes(device.ProfileBody).FirstOrDefault(x => string.Equals(x.id, id));
			if (datatype != null)
			{
				return new DatatypeDefinition(device, datatype, null);
			}
			return null;
		}

		private IDatatypeT GetDatatypeSource(IProfileBodyT body, string id)
		{
			var datatype = GetAllDatatypes(body).FirstOrDefault(x => string.Equals(x.id, id));
			if (datatype != null)
			{
				return datatype;
			}
			return null;
		}

		#endregion

	}
}
