/*
 * Runs a real headless Chromium through ChromeDriver to check that WebPageParser waits for an
 * element given by XPath before exposing the page as PageResult. The test writes a temporary HTML
 * page whose table a script inserts 300 ms after load, so the rows can be read only if the page
 * was given time to build. A nested parser stores the driver, URL and XPath, counts the rows in
 * Parse, and routes the wait through the base overload that takes an XPath.
 */
using System;
using System.IO;
using Common.PageParsers;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace Common.Tests
{
    public class WebPageParserTests
    {
        /// <summary>
        /// A scraper's parser: it loads a page and waits for its table before reading the rows.
        /// </summary>
        class RowsParser : WebPageParser
        {
            readonly IWebDriver _driver;
            readonly string _url;
            readonly string _xpath;
            public int Rows { get; private set; }

            public RowsParser(IWebDriver driver, string url, string xpath)
            {
                _driver = driver;
                _url = url;
                _xpath = xpath;
            }

            /// <summary>
            /// LoadPage has to run first, because PageResult is read only after it. The count
            /// includes the header row, so the test page gives 3.
            /// </summary>
            public override void Parse()
            {
                LoadPage(_driver, _url);
                Rows = PageResult.SelectNodes("//table//tr").Count;
                // XPath indexes start at 1, so tr[2]/td[1] is the first cell of the first data
                // row.
                Assert.Equal("Dune", PageResult.SelectSingleNode("//tr[2]/td[1]").InnerText.Trim());
            }

            /// <summary>
            /// Routes the base wait through its overload, using this parser's XPath.
            /// </summary>
            protected override void WaitAllThingsLoaded(IWebDriver driver) => WaitAllThingsLoaded(driver, _xpath);
        }

        [Fact]
        public void LoadPage_WaitsForTheTable_AndReadsOneNodeARow()
        {
            // A unique name keeps concurrent runs from overwriting each other's page.
            var page = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.html");
            File.WriteAllText(page, @"<html><body><div id='root'></div><script>
setTimeout(function () {
  document.getElementById('root').innerHTML =
    ""<table id='seances'><tr><th>Film<th>Heure<tr><td>Dune<td>20:00<tr><td>Heat<td>21:30</table>"";
}, 300);
</script></body></html>");

            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--disable-background-networking", "--no-first-run",
                $"--user-data-dir={Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))}");
            using var driver = new ChromeDriver(service, options);
            // AbsoluteUri turns the local path into a file URI that the browser can open.
            var parser = new RowsParser(driver, new Uri(page).AbsoluteUri, "//table[@id='seances']");
            parser.Parse();
            Assert.Equal(3, parser.Rows);

            // An element that never comes: the 20 s wait runs out, is logged, and the page is taken as it is.
            var waitedInVain = new RowsParser(driver, new Uri(page).AbsoluteUri, "//table[@id='absent']");
            waitedInVain.Parse();
            // By the time the wait gives up, the script has long since inserted the table, so the
            // same three rows are read.
            Assert.Equal(3, waitedInVain.Rows);
        }
    }
}
