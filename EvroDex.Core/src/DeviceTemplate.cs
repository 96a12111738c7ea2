/*
 * Serializable description of a device template: an id, the device id it belongs to, descriptive
 * texts and a list of variable values. The public constructor assigns a fresh GUID id and an empty
 * value list. Duplicate builds on DeepCopy to give an independent copy with a new id and name but
 * the same DeviceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace EvroDex.Core
{
	public class DeviceTemplate
	{
		private DeviceTemplate() { }

		public DeviceTemplate(string name, string deviceId)
		{
			Id = Guid.NewGuid().ToString();
			Name = name;
			DeviceId = deviceId;
			Values = new List<DeviceTemplateVariableValue>();
		}

		[JsonProperty(PropertyName = "Id")]
		public string Id {
			get;
			private set;
		}

		[JsonProperty(PropertyName = "DeviceId")]
		public string DeviceId {
			get;
			private set;
		}

		[JsonProperty(PropertyName = "Name")]
		public string Name {
			get;
			set;
		}

		[JsonProperty(PropertyName = "Type")]
		public string Type {
			get;
			set;
		}

		[JsonProperty(PropertyName = "Description")]
		public string Description {
			get;
			set;
		}

		[JsonProperty(PropertyName = "SeriesNumber")]
		public string SeriesNumber {
			get;
			set;
		}

		[JsonProperty(PropertyName = "ImageName")]
		public string ImageName {
			get;
			set;
		}

		[JsonProperty(PropertyName = "Values")]
		public IList<DeviceTemplateVariableValue> Values {
			get;
			set;
		}

		public DeviceTemplate Duplicate(string name)
		{
			DeviceTemplate newDeviceTemplate = DeepCopy();
			newDeviceTemplate.Id = Guid.NewGuid().ToString();
			newDeviceTemplate.Name = name;
			return newDeviceTemplate;
		}

		public DeviceTemplate DeepCopy()
		{
			DeviceTemplate other = (DeviceTemplate)this.MemberwiseClone();
			// MemberwiseClone shares the Values list, so it is replaced with a new list of copied
			// values. Without this, edits to the copy's values would change the original.
			other.Values = other.Values.Select(x => x.DeepCopy()).ToList();
			return other;
		}
	}
}
