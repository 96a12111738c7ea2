/*
 * Loads one device description and checks what the deserialiser, the text and variable lookups and
 * the menu builder make of it, through services resolved from the Mvx container. Every test awaits
 * the same static Device task, so the file is parsed once per run. The first test to use that task
 * starts the app by reading StartedApp.Phone. One test also parses an edited copy of the file to
 * read the profile header enums. The others check the menus per user level and that an unknown
 * menu id throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Serialization;
using QuasaDex.Resources.Core.I18n;
using Xunit;

// The tests share the app's static Mvx container, as the app does: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvroDex.Tests
{
    /// <summary>
    /// Reads the device description shipped in EvroDex/Assets, with the standard definitions, through
    /// the IODD services the app's start registers.
    /// </summary>
    public class CsddTests
    {
        /// <summary>
        /// Created when the class is first used and shared by all tests. Awaiting a faulted task
        /// rethrows its exception, so a failed load fails every test here with the same error.
        /// </summary>
        private static readonly Task<ICtxDevice> Device = LoadDeviceAsync();

        /// <summary>
        /// Reading StartedApp.Phone comes before any Resolve, so that the app has started and
        /// registered the services resolved below.
        /// </summary>
        private static async Task<ICtxDevice> LoadDeviceAsync()
        {
            // The app's start registers the Iodd services (its Iodd plugin) and loads the standard definitions.
            Assert.NotNull(StartedApp.Phone);
            // The asset path and its extension are passed as separate arguments, as the stream
            // service takes them.
            return await Mvx.Resolve<INMCsddSerializationService>().DeserializeIoDeviceFromCsddXml(
                Mvx.Resolve<INMCsddFileStreamService>().GetStreamForCsddFile("devices/LS-20", "xml"));
        }

        [Fact]
        public async Task DeviceFileGivesIdentityVariablesAndTexts()
        {
            ICtxDevice device = await Device;
            var texts = Mvx.Resolve<INMTextResolvingService>();
            var variables = Mvx.Resolve<INMCsddVariableValueDefinitionQueryService>();

            IDeviceIdentityT identity = device.ProfileBody.DeviceIdentity;
            // The identity values come straight from the ProfileBody. The name is a text id,
            // resolved against the device's own texts.
            Assert.Equal(66051u, identity.deviceId);
            Assert.Equal(974, identity.vendorId);
            Assert.Equal("LS-20", texts.GetTextForId(device, identity.DeviceName.textId));

            // The lookup is by variable index. The definition carries the datatype, the bit length
            // and exactly one specified value range, whose upper bound is checked.
            IValueDefinition range = variables.GetValueDefinition(device, 81);
            Assert.Equal("Measuring range", range.Name);
            Assert.Equal(Datatype.UInteger, range.DatatypeDefinition.Datatype);
            Assert.Equal(16, range.DatatypeDefinition.BitLength);
            var rangeRule = Assert.IsAssignableFrom<IUIntegerValueRangeT>(Assert.Single(range.DatatypeDefinition.SpecifiedValues));
            Assert.Equal(1000ul, rangeRule.upperValue);

            // Index 0 is a standard variable the device references; its item names are standard texts.
            var directParameters = (IRecordValueDefinition)variables.GetValueDefinition(device, 0);
            // SubIndex is a nullable byte, so the expected array is byte? as well. The comparison
            // checks the order of the items as well as their values.
            Assert.Equal(new byte?[] { 10, 11, 12 }, directParameters.RecordItemValueDefinitions.Select(i => i.ValueReference.SubIndex));
            Assert.Equal("Device ID 1 (MSB)", directParameters.FindRecordItemDefinitionForSubIndex(10).Name);

            // The profile header, its names in the schema's spaced form.
            string xml = new StreamReader(Mvx.Resolve<INMCsddFileStreamService>().GetStreamForCsddFile("devices/LS-20", "xml")).ReadToEnd().Replace("<ProfileBody>",
                "<ProfileHeader><ProfileIdentification>IO Device Profile</ProfileIdentification><ProfileRevision>1.1</ProfileRevision>"
                + "<ProfileName>Device Profile for IO Devices</ProfileName><ProfileSource>IO-Link Consortium</ProfileSource>"
                + "<ProfileClassID>Device</ProfileClassID></ProfileHeader><ProfileBody>");
            // The header comes from a fresh parse of the edited text, not from the shared Device,
            // which is left unchanged for the other tests.
            IProfileHeaderT header = (await Mvx.Resolve<INMCsddSerializationService>().DeserializeIoDeviceFromCsddXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)))).ProfileHeader;
            Assert.Equal(ProfileHeaderTProfileName.DeviceProfileforIODevices, header.ProfileNameEnumValue);
            Assert.Equal(ProfileHeaderTProfileIdentification.IODeviceProfile, header.ProfileIdentificationEnnumValue);
            Assert.Equal(ProfileHeaderTProfileSource.IOLinkConsortium, header.ProfileSourceEnumValue);
        }

        [Fact]
        public async Task RoleMenusFollowTheUserLevel()
        {
            ICtxDevice device = await Device;
            var menuBuilder = Mvx.Resolve<INMMenuBuilderService>();

            // The observer level is checked by menu ids and the specialist level by menu names.
            // The observer gets two menus, the specialist four.
            Assert.Equal(new[] { "M_Identification", "M_Observation" },
                menuBuilder.GetCompleteMenuForUserLevel(device, UserLevel.Observer).Select(m => m.Id));

            IList<MenuSubMenuEntry> specialist = menuBuilder.GetCompleteMenuForUserLevel(device, UserLevel.Specialist);
            Assert.Equal(new[] { "Identification", "Parameters", "Observation", "Diagnosis" }, specialist.Select(m => m.Name));
            Assert.Equal(new[] { "Operating mode", "Measuring range", "Zero offset", "Gain", "Output logic", "Switching delay", "Advanced" },
                specialist[1].Items.Select(e => e.Name));
            // The array gives one entry per element, the record (through its DatatypeRef) one per item.
            var advanced = (IMenuSubMenuEntry)specialist[1].Items.Last();
            // Six entries in all: the date, the three array elements named by position, and the
            // record's two items.
            Assert.Equal(new[] { "Commissioning date", "#1", "#2", "#3", "Switch point", "Active high" }, advanced.Items.Select(e => e.Name));
            // The fourth specialist menu is Diagnosis. Its first entry is a data entry whose
            // button carries the message shown while its action runs.
            CsddButton saveButton = ((IMenuDataEntry)specialist[3].Items[0]).Button;
            Assert.Equal("Saving parameters...", saveButton.ActionStartedMessage);
        }

        [Fact]
        public async Task UnknownMenuIdRaisesIdNotFound()
        {
            ICtxDevice device = await Device;

            // An id the description lacks makes GetMenuForId throw rather than return null.
            Assert.Throws<IdNotFoundException>(() => Mvx.Resolve<INMMenuBuilderService>().GetMenuForId(device, "M_Unknown"));
        }
    }
}
