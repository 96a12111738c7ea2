/*
 * Runs the saved-configuration workflows through the started app. These are create, edit offline,
 * save and restart, duplicate, share, delete, load values from another configuration, and import
 * .ctx files from storage or over http. Configurations are set up through StartedApp or the
 * template process service. Results are checked on screen and in what the app persists: the saved
 * configurations file, or the shared file read back with the app's JSON converter. A configuration
 * stores only the values set on it, as StagedValueChangeModel entries keyed by value reference id.
 * Most tests go up to RootView at the end, leaving the shared app at its root screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Android.StandIn;
using EvroDex.Core;
using Host;
using MvvmCross.Platform;
using QuasaDex.Iodd.Core;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// A saved configuration: opened and edited offline, saved, duplicated, shared, deleted, loaded from another,
    /// imported from a shared file.
    /// </summary>
    public class ConfigurationsTests
    {
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        // A configuration as the app keeps it (LS-20 unless another product id is given), its application tag set.
        private static DeviceTemplate Add(string name, string tag = null, string deviceId = "66051")
        {
            // Without a tag the configuration stores no values, so its menu shows the product
            // defaults, such as "LS-20" as the tag.
            return StartedApp.AddConfiguration(name, deviceId, tag == null ? new StagedValueChangeModel[0] : new[] { new StagedValueChangeModel("vvr:V_Tag(24)", tag) });
        }

        [Fact]
        public void EditedConfigurationIsSavedAndKeptAfterARestart()
        {
            // CreateConfiguration returns the first screen of the new configuration, which opens
            // at Observer level.
            string root = StartedApp.CreateConfiguration("Tank A");
            Assert.StartsWith("== ConfiguredProductView \"Tank A\"  [up]\nmenu: action_apply \"Done\"", root);
            Assert.Contains("row 0: titleTextView: \"User level\"  SubTitleTextView: \"Observer\"", root);
            // At Observer level no parameter rows are offered.
            Assert.DoesNotContain("\"Parameters\"", root);

            // Row 0 is the user level and opens a single-choice list.
            Assert.Contains("item 1: [ ] \"Maintenance\"", Phone.Do("row recyclerView 0"));
            // Offline, picking Maintenance rebuilds the menu without asking for a password.
            root = Phone.Do("item 1");
            Assert.Contains("SubTitleTextView: \"Maintenance\"", root);
            Assert.Contains("titleTextView: \"Gain\"  SubTitleTextView: \"1.00\"", root);

            string subMenu = Phone.Do("tap Advanced");
            Assert.StartsWith("== ConfiguredProductView \"Tank A\"  [up]\ntoolbar", subMenu);
            Assert.Contains("row 1: titleTextView: \"Commissioning date\"", subMenu);
            Phone.Do("back");

            // The text gives the allowed span of Gain, written with two decimals.
            Assert.Contains("rangeValueDescription: TextView \"Enter a value from 0.50 to 10.00.\"", Phone.Do("tap Gain"));
            Phone.Do("type RangeValue_EditText 2.5");
            Assert.Contains("titleTextView: \"Gain\"  SubTitleTextView: \"2.50\"", Phone.Do("button OK"));
            // Done saves the configuration and returns to the product types list.
            Assert.StartsWith("== ProductTypesView", Phone.Do("menu action_apply"));

            // A fresh start shows that the value checked next comes from storage, not from the
            // running app.
            Assert.StartsWith("== RootView", Phone.Start().Screen());
            // Values are stored with their CLR type, so 2.5 is kept as System.Single.
            Assert.Contains("{\"ValueReferenceUniqueId\":\"vvr:V_Gain(83)\",\"Value\":{\"$type\":\"System.Single\",\"$value\":2.5}}", File.ReadAllText(StartedApp.SavedConfigurationsFile()));
            // The edited gain is the only stored value; the raised user level is not among them.
            Assert.Equal(2.5f, StartedApp.SavedConfigurations().Single(t => t.Name == "Tank A").Values.Single().Value);
            StartedApp.OpenConfiguration("Tank A");
            // The user level is not stored, so it has to be raised again before Gain shows.
            Phone.Do("row recyclerView 0");
            Assert.Contains("titleTextView: \"Gain\"  SubTitleTextView: \"2.50\"", Phone.Do("item 1"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void DuplicatedSharedAndDeletedConfiguration()
        {
            var template = Add("Tank B", "B tag");
            StartedApp.OpenConfiguration("Tank B");
            Assert.Contains("-- dialog \"Save configuration\"", Phone.Do("tap Duplicate"));
            Phone.Do("type TextInput Tank B copy");
            Phone.Do("button Save");
            var copy = StartedApp.SavedConfigurations().Single(t => t.Name == "Tank B copy");
            // The duplicate gets a new id but copies the values.
            Assert.NotEqual(template.Id, copy.Id);
            Assert.Equal("B tag", copy.Values.Single().Value);

            string share = Phone.Do("tap Share");
            Assert.StartsWith("== another app: share sheet \"Share\" for send text/*, stream \"content://com.example.configurator/", share);
            // Sharing writes the configuration into the cache directory, named from the template
            // id with a .ctx extension. Single fails if there is none or more than one.
            var shared = Directory.GetFiles(Path.Combine(Os.DataDirectory, "cache"), template.Id + "*.ctx").Single();
            Assert.Contains(Path.GetFileName(shared), share);
            var sharedTemplate = Mvx.Resolve<IJsonConverterService>().Deserialize<DeviceTemplate>(File.ReadAllText(shared));
            // The shared file keeps the original id, not a new one.
            Assert.Equal((template.Id, "Tank B", "B tag"), (sharedTemplate.Id, sharedTemplate.Name, sharedTemplate.Values.Single().Value));
            Phone.Do("back");

            Assert.Contains("-- dialog \"Delete configuration\"", Phone.Do("tap Delete"));
            // Deleting closes the configuration and returns to the root.
            Assert.StartsWith("== RootView", Phone.Do("button Delete"));
            Assert.DoesNotContain(StartedApp.SavedConfigurations(), t => t.Id == template.Id);
            // Deleting the original leaves the duplicate untouched.
            Assert.Contains(StartedApp.SavedConfigurations(), t => t.Id == copy.Id);
        }

        [Fact]
        public void DuplicateRefusesAnEmptyName()
        {
            Add("Tank G");
            StartedApp.OpenConfiguration("Tank G");
            Phone.Do("tap Duplicate");
            // Saving with the name field left empty is refused with a dialog, and no copy is made.
            Assert.Contains("-- dialog \"Invalid name\"\n  TextView \"Please enter a name.\"", Phone.Do("button Save"));
            Phone.Do("button OK");
            Assert.Single(StartedApp.SavedConfigurations(), t => t.Name == "Tank G");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void DeleteCancelledKeepsTheConfiguration()
        {
            Add("Tank H");
            StartedApp.OpenConfiguration("Tank H");
            Phone.Do("tap Delete");
            // Cancel returns to the configuration.
            Assert.StartsWith("== ConfiguredProductView \"Tank H\"", Phone.Do("button Cancel"));
            Assert.Contains(StartedApp.SavedConfigurations(), t => t.Name == "Tank H");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void ValuesAreLoadedFromAnotherConfigurationOfTheProduct()
        {
            Add("Tank C");
            Add("Tank C source", "C tag");
            // Same kind of tag, but for another product, so it must not be offered.
            Add("Distance C", "other tag", "66052");
            Assert.Contains("titleTextView: \"Application tag\"  SubTitleTextView: \"LS-20\"", StartedApp.OpenConfiguration("Tank C"));
            string list = Phone.Do("tap Load from my configured products");
            Assert.StartsWith("== LoadFromView \"Load from\"  [up]", list);
            Assert.Contains("titleTextView: \"Tank C source\"", list);
            // The open configuration is not offered as its own source.
            Assert.DoesNotContain("\"Tank C\"", list);
            Assert.DoesNotContain("\"Distance C\"", list);

            Assert.Contains("-- dialog \"Load configuration\"", Phone.Do("tap Tank C source"));
            string loaded = Phone.Do("button Load");
            Assert.StartsWith("== ConfiguredProductView \"Tank C\"", loaded);
            Assert.Contains("titleTextView: \"Application tag\"  SubTitleTextView: \"C tag\"", loaded);
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void LoadFromShowsWhenNothingIsSuitable()
        {
            // The only configuration of DS-10 on the phone.
            var template = Add("Distance I", null, "66052");
            var processes = Mvx.Resolve<IDeviceTemplateProcessService>();
            // Other DS-10 configurations would fill the list, so all but this one are deleted
            // first. Wait blocks until each delete has finished.
            foreach (var other in processes.GetAllDeviceTemplates().Where(t => t.DeviceId == "66052" && t.Id != template.Id)) processes.DeleteDeviceTemplate(other).Wait();
            StartedApp.OpenConfiguration("Distance I");
            string list = Phone.Do("tap Load from my configured products");
            Assert.Contains("TextView \"There are no configurations for this product.\"", list);
            // With nothing to list, the list view is gone and only the message shows.
            Assert.Contains("myConfiguredProductsList: MvxRecyclerView (gone)", list);
            // Up from the empty list returns to the configuration.
            Assert.StartsWith("== ConfiguredProductView \"Distance I\"", Phone.Do("up"));
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void OpenedCtxFileIsImported()
        {
            var file = Path.Combine(Os.DataDirectory, "Tank F.ctx");
            // A .ctx file is the configuration as JSON: id, product id, name and values.
            File.WriteAllText(file, "{\"Id\":\"" + Guid.NewGuid() + "\",\"DeviceId\":\"66051\",\"Name\":\"Tank F\",\"Values\":[{\"ValueReferenceUniqueId\":\"vvr:V_Tag(24)\",\"Value\":\"F tag\"}]}");
            // Starting with viewFile imports the file before the root screen shows.
            string start = Phone.Start(viewFile: file).Screen();
            Assert.StartsWith("== RootView", start);
            Assert.Contains("-- dialog \"Tank F\"\n  TextView \"The configuration was added to my configured products.\"", start);
            Phone.Do("button OK");
            Assert.Equal("F tag", StartedApp.SavedConfigurations().Single(t => t.Name == "Tank F").Values.Single().Value);
            // Tab 1 lists my configured products.
            Assert.Contains("titleTextView: \"Tank F\"", Phone.Do("tap segmentedControl/1"));

            // A link in a browser: the file comes over http.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            // Listening on port 0 lets the OS choose a free port; stopping the probe frees it for
            // HttpListener.
            probe.Start();
            string link = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(link);
                server.Start();
                // Answers exactly one request with a configuration named "Tank W". Disposing the
                // response ends it, so the phone's download completes.
                var served = server.GetContextAsync().ContinueWith(request =>
                {
                    using (var response = request.Result.Response)
                    {
                        var body = Encoding.UTF8.GetBytes("{\"Id\":\"" + Guid.NewGuid() + "\",\"DeviceId\":\"66051\",\"Name\":\"Tank W\",\"Values\":[]}");
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                });
                // The dialog title below comes from the name in the served JSON, not from the file
                // name in the link.
                start = Phone.Start(viewFile: link + "Tank%20W.ctx").Screen();
                // Waits at most ten seconds for the reply to be sent before the listener is
                // disposed.
                served.Wait(TimeSpan.FromSeconds(10));
            }
            Assert.Contains("-- dialog \"Tank W\"\n  TextView \"The configuration was added to my configured products.\"", start);
            Phone.Do("button OK");
            Assert.Contains(StartedApp.SavedConfigurations(), t => t.Name == "Tank W");
        }
    }
}
