/*
 * Loads a page in a Selenium driver and waits for content that each subclass defines. It then
 * parses the page source with HtmlAgilityPack into PageResult, which Parse reads. Before parsing,
 * table rows that lack a closing tag are closed.
 */
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System;
using System.Text.RegularExpressions;
using Common.SharedObject;

namespace Common.PageParsers
{
    public abstract class WebPageParser
    {
        protected HtmlNode PageResult;
        protected ContributionMoviesProvider Provider;
        public abstract void Parse();
        protected abstract void WaitAllThingsLoaded(IWebDriver driver);

        /// <summary>
        /// The order matters: navigate, then wait, then take the snapshot, so PageResult reflects
        /// the page after the wait.
        /// </summary>
        protected virtual void LoadPage(IWebDriver driver, string url)
        {
            driver.Url = url;
            WaitAllThingsLoaded(driver);
            SetPageResult(driver);
        }

        protected void SetPageResult(IWebDriver driver)
        {
            var document = new HtmlDocument();
            // Each <tr> whose content reaches the next <tr>, </tbody> or </table> without an
            // explicit </tr> gets one appended. For example, <tr><td>a<tr><td>b</table> becomes
            // <tr><td>a</tr><tr><td>b</tr></table>, while rows already closed do not match.
            var htmlTable = Regex.Replace(driver.PageSource, "<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            document.LoadHtml(htmlTable);
            if (document.DocumentNode == null)
                return;
            PageResult = document.DocumentNode;
        }

        protected void WaitAllThingsLoaded(IWebDriver driver, string xpath)
        {
            var by = By.XPath(xpath);
            try
            {
                // Waits up to 20 seconds. On timeout WebDriverWait throws
                // WebDriverTimeoutException, whose message is written here.
                new WebDriverWait(driver, TimeSpan.FromSeconds(20)).Until(ExpectedConditions.ElementExists(by));
            }
            catch (WebDriverTimeoutException ex)
            {
                // The timeout is not rethrown, so the caller carries on with whatever has loaded.
                Console.WriteLine(ex.Message);
            }
        }

        protected WebPageParser()
        {

        }

    }
}
