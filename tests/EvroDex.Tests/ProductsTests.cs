/*
 * Drives the products tab of the shared app: the category list, the filter it shares with the
 * devices tab, the buy link, and saving and listing named configurations. Saved configurations are
 * checked by reading the JSON array the app writes to its files folder, so each test sees every
 * configuration the earlier tests of the run saved. New names therefore get a random suffix, and
 * tests compare counts before and after instead of absolute numbers. Each test ends at the root or
 * with the filter switched back, because the next test finds the app as this one left it.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvroDex.Tests
{
    /// <summary>
    /// The products tab: the catalogue, the category filter, the vendor link, new configurations and their list.
    /// </summary>
    public class ProductsTests
    {
        private static Phone Phone
        {
            get { return StartedApp.Phone; }
        }

        // The configurations the app saved, as written in its files folder.
        private static JArray SavedConfigurations()
        {
            var file = StartedApp.SavedConfigurationsFile();
            // An empty array is returned when the app has not written the file yet, so counting
            // works before the first save.
            return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
        }

        /// <summary>
        /// Selects the products tab and its first segment, then returns that segment's screen.
        /// </summary>
        private static string AllProducts()
        {
            Phone.Do("tab 0");
            return Phone.Do("tap segmentedControl/0");
        }

        [Fact]
        public void CategoryAndFamilyShowTheirProductTypes()
        {
            string category = AllProducts();
            Assert.Contains("row 0: titleTextView: \"Level sensors\"  SubTitleTextView: \"See all\"", category);

            // Row 0 is a category. Its product types screen lists the family "LS" before the
            // product type with its actions.
            category = Phone.Do("row allProductsView 0");
            Assert.StartsWith("== ProductTypesView \"Level sensors\"  [up]", category);
            Assert.Contains("row 0: titleTextView: \"LS\"\n", category);
            Assert.Contains("row 1: titleTextView: \"LS-20\"  \"Create a configuration\"  \"Add\"  \"Buy\"", category);
            Assert.StartsWith("== RootView", Phone.Do("back"));

            // Row 3 is a family, not a category, and it opens a product types screen with only
            // that family's product.
            string family = Phone.Do("row allProductsView 3");
            Assert.StartsWith("== ProductTypesView \"DS\"  [up]", family);
            Assert.Contains("productsView: MvxRecyclerView, 1 rows\n  row 0: titleTextView: \"DS-10\"", family);
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void SwitchedOffCategoryIsHiddenOnlyOnceApplied()
        {
            AllProducts();
            Assert.Contains("row 0: [x] \"Level sensors\"", Phone.Do("tap filterButton"));
            Phone.Do("row recyclerView 0");
            // The switch stays pending until Done, and only then is the category hidden from the
            // list.
            string applied = Phone.Do("menu Done");
            Assert.DoesNotContain("\"Level sensors\"", applied);
            Assert.Contains("row 0: titleTextView: \"Distance sensors\"", applied);

            // The devices tab hides the level sensor in range; its filter shows the stored list; switching on and closing keeps it.
            Assert.Contains("TextView \"No devices match the filter.\"", StartedApp.DevicesTab());
            Assert.Contains("row 0: [ ] \"Level sensors\"", Phone.Do("tap filterButton"));
            Assert.Contains("row 0: [x] \"Level sensors\"", Phone.Do("row recyclerView 0"));
            // Up closes the filter without applying the switch, so the stored filter still hides
            // the category.
            Assert.Contains("TextView \"No devices match the filter.\"", Phone.Do("up"));
            Assert.DoesNotContain("\"Level sensors\"", AllProducts());

            // Switching the category on and applying it on the devices tab brings back both the
            // device and the category on the products tab, so later tests find the filter cleared.
            StartedApp.DevicesTab();
            Phone.Do("tap filterButton");
            Phone.Do("row recyclerView 0");
            Assert.Contains("row 0: ImageView img_ls_20  titleTextView: \"LS-20 Tank 1\"", Phone.Do("menu Done"));
            Assert.Contains("row 0: titleTextView: \"Level sensors\"", AllProducts());
        }

        [Fact]
        public void FilterOfLoadFromHidesTheConfigurationsOfTheCategory()
        {
            // A six-character GUID suffix keeps the name unique, since configurations from earlier
            // tests stay saved in the shared app.
            string name = "Source " + Guid.NewGuid().ToString("N").Substring(0, 6);
            StartedApp.CreateConfiguration(name);
            Phone.Do("up");
            Phone.Do("up");
            StartedApp.CreateConfiguration("Target " + name);
            // Row 2 of the target's menu leads to the load-from list, where the source
            // configuration must be listed.
            Assert.Contains("\"" + name + "\"", Phone.Do("row recyclerView 2"));

            Phone.Do("tap filterButton");
            Phone.Do("row recyclerView 0");
            string hidden = Phone.Do("menu Done");
            Assert.StartsWith("== LoadFromView", hidden);
            Assert.Contains("TextView \"No configurations match the filter.\"", hidden);

            // Switching the category on again and applying it brings the source back. The three
            // ups then return to the root.
            Phone.Do("tap filterButton");
            Phone.Do("row recyclerView 0");
            Assert.Contains("\"" + name + "\"", Phone.Do("menu Done"));
            Phone.Do("up");
            Phone.Do("up");
            Assert.StartsWith("== RootView", Phone.Do("up"));
        }

        [Fact]
        public void BuyOpensTheVendorsProductFinderInTheBrowser()
        {
            AllProducts();
            Phone.Do("row allProductsView 1");

            // Buy opens the browser with the vendor's product finder for the product type in row
            // 1, and back returns to the product types screen.
            Assert.Equal("== another app: browser http://www.sensor-vendor.example/product-finder/safety/ (back returns)\n", Phone.Do("row productsView 0 Buy"));
            Assert.StartsWith("== ProductTypesView", Phone.Do("back"));
            Phone.Do("up");
        }

        [Fact]
        public void AddSavesTheNamedConfigurationAndOpensIt()
        {
            string name = "Tank " + Guid.NewGuid().ToString("N").Substring(0, 6);
            AllProducts();
            Phone.Do("row allProductsView 1");
            string prompt = Phone.Do("row productsView 0 Add");
            Assert.Contains("-- dialog \"New configuration\"\n  TextView \"Enter a name for the configuration.\"\n  TextInput: EditText \"\"", prompt);
            Phone.Do("type TextInput " + name);

            // Create opens the new configuration right away and also writes it to the saved file.
            Assert.StartsWith("== ConfiguredProductView \"" + name + "\"", Phone.Do("button Create"));
            var saved = SavedConfigurations().Single(c => (string)c["Name"] == name);
            // The saved entry holds the product's device id and no values yet.
            Assert.Equal("66051", (string)saved["DeviceId"]);
            Assert.Empty(saved["Values"]);
            Phone.Do("up");
            Phone.Do("up");
        }

        [Fact]
        public void AddRefusesAnEmptyNameWithAnAlert()
        {
            // The count is taken first, so the check further down holds whatever earlier tests
            // saved.
            int count = SavedConfigurations().Count;
            AllProducts();
            Phone.Do("row allProductsView 1");
            Phone.Do("row productsView 0 Add");

            // Create with the empty field keeps the product types screen and puts the alert over
            // it.
            string refused = Phone.Do("button Create");
            Assert.StartsWith("== ProductTypesView", refused);
            Assert.Contains("-- dialog \"Invalid name\"\n  TextView \"Please enter a name.\"", refused);
            Assert.Equal(count, SavedConfigurations().Count);
            // OK closes only the alert, leaving no dialog behind.
            Assert.DoesNotContain("-- dialog", Phone.Do("button OK"));
            Phone.Do("up");
        }

        [Fact]
        public void MyConfigurationsListsThemUnlessTheirCategoryIsFiltered()
        {
            Phone.Do("tab 0");
            string page = Phone.Do("tap segmentedControl/1");
            // The first empty message shows only while the app has saved no configuration (the run shares the app).
            if (SavedConfigurations().Count == 0)
                Assert.Contains("TextView \"You have no configured products yet.\"", page);

            string name = "Silo " + Guid.NewGuid().ToString("N").Substring(0, 6);
            StartedApp.CreateConfiguration(name);
            Phone.Do("up");
            Phone.Do("up");
            Phone.Do("tab 0");
            page = Phone.Do("tap segmentedControl/1");
            Assert.Contains("ImageView img_ls_20  titleTextView: \"" + name + "\"  SubTitleTextView: \"LS-20\"  \"Level sensor\"  \"Range 10 to 1000 mm\"", page);

            // Rows 0 and 1 of the filter are switched off together. With the configured product's
            // category among them, the list is marked gone and the empty message shows.
            Phone.Do("tap filterButton");
            Phone.Do("row recyclerView 0");
            Phone.Do("row recyclerView 1");
            string hidden = Phone.Do("menu Done");
            Assert.Contains("myConfiguredProductsView: MvxRecyclerView (gone)", hidden);
            Assert.Contains("TextView \"No products match the filter.\"", hidden);

            // Switching the same two rows on again brings the saved configuration back.
            Phone.Do("tap filterButton");
            Phone.Do("row recyclerView 0");
            Phone.Do("row recyclerView 1");
            Assert.Contains("\"" + name + "\"", Phone.Do("menu Done"));
            // Selecting the first segment again leaves the tab where AllProducts expects to start.
            Phone.Do("tap segmentedControl/0");
        }
    }
}
