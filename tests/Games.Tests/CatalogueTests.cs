/*
 * Starts the program and reads list 5002 from the content server three ways. A path ending in
 * -startN-numM gives M items beginning at index N, with the size of the whole list as total, and a
 * start past the end gives an empty list.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Paging of the content server replacement, which the list pages rest on.
    /// </summary>
    public class CatalogueTests
    {
        [Fact]
        public void APagedPathIsAnsweredWithASliceOfTheListAndItsTotal()
        {
            Program.Start();
            using (HttpClient client = new HttpClient())
            {
                JObject whole = JObject.Parse(client.GetStringAsync(Program.ServerUri + "1/list/5002.js").Result);
                JObject page = JObject.Parse(client.GetStringAsync(Program.ServerUri + "1/list/5002-start2-num3.js").Result);
                JObject past = JObject.Parse(client.GetStringAsync(Program.ServerUri + "1/list/5002-start500-num3.js").Result);

                JArray list = (JArray)whole["data"]["list"];
                Assert.Equal(3, ((JArray)page["data"]["list"]).Count);
                // start2 is a zero-based index, because the page's first item equals list[2].
                Assert.Equal(list[2].ToString(), page["data"]["list"][0].ToString());
                // total is read as a string and counts the whole list, not the page.
                Assert.Equal(list.Count.ToString(), (string)page["data"]["total"]);
                Assert.Empty((JArray)past["data"]["list"]);
            }
        }
    }
}
