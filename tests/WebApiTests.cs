using System.Net.Http;
using Xunit;

namespace IxraDex.Tests
{
    public class WebApiTests
    {
        [Fact]
        public void InitServer_AnswersHttpOnItsPort()
        {
            // The host answers for every path; no controller exists, so a request gets its 404.
            new WebApi.InitServer(9107);
            using (var client = new HttpClient())
            {
                var resp = client.GetAsync("http://localhost:9107/api/none/get").Result;
                Assert.Equal(System.Net.HttpStatusCode.NotFound, resp.StatusCode);
            }
        }
    }
}
