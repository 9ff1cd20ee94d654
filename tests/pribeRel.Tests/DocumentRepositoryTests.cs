/*
 * Checks the passport repository's task polling against the fake HTTP server from AppContainer.
 * The POST is answered with a running task, the task link is then fetched until a final answer
 * arrives, and that answer becomes either a success or an error result. Passport wires the routes,
 * token and model together and returns a submit call that runs the whole exchange synchronously.
 */
using System;
using System.Linq;
using System.Net;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// Tests in the same named collection never run in parallel with each other.
    /// </summary>
    [Collection("server time")]
    public class DocumentRepositoryTests
    {
        private const string Documents = "/api/v1/poi/42/documents/passportDocuments";
        private const string Task = "/api/v1/tasks/t1";

        /// <summary>
        /// The task's only link points back at the task path with target Check, and that link is
        /// what gets polled.
        /// </summary>
        private static string TaskJson(string status) =>
            "{\"Id\":\"t1\",\"Status\":\"" + status + "\",\"Eta\":0,\"Links\":[{\"Location\":\"" + Task + "\",\"Method\":\"get\",\"AuthType\":\"Credential\",\"TargetType\":\"Check\"}]}";

        /// <summary>The passport is posted, answered with a task, and the task's check link is polled until the server gives its last answer.</summary>
        private static (AppContainer.Server server, Func<BusinessResult<PassportDocumentBusinessResponseModel>> submit) Passport(string lastAnswer, string lastLocation)
        {
            var container = AppContainer.Create(withServer: true);
            var server = (AppContainer.Server)container.Resolve<pribeRel.Services.Http.Contract.IHttpService>();
            var polls = 0;
            // The POST is answered with 202 and a running task, with the task path passed as the
            // third argument.
            server.Routes.Add((request, body) => request.Method.Method == "POST" && request.RequestUri.AbsolutePath == Documents
                ? AppContainer.Server.Json(HttpStatusCode.Accepted, TaskJson("Running"), Task) : null);
            // polls counts fetches of the task: the first gets Running again and every later one
            // gets the last answer, so a successful run makes exactly POST, GET, GET.
            server.Routes.Add((request, body) => request.RequestUri.AbsolutePath == Task
                ? ++polls == 1 ? AppContainer.Server.Json(HttpStatusCode.OK, TaskJson("Running"), Task) : AppContainer.Server.Json(HttpStatusCode.OK, lastAnswer, lastLocation)
                : null);
            // The stored credential token becomes the Bearer header asserted on the POST.
            container.Resolve<ITokenStorageComponent>().Set(BusinessTokenType.CredentialToken, "credential-token");
            var repository = container.Resolve<IRepository<PassportModel, PassportDocumentBusinessResponseModel>>();
            var model = new PassportModel("Jo", "Citizen", "PA1234567", "F", new DateTime(1990, 1, 31), true);
            var link = new ResourceLink(Documents, "post", AuthenticationType.Credential, TargetType.Api);
            // GetResult blocks, so submit returns the finished result.
            return (server, () => repository.CreateAsync(model, link).GetAwaiter().GetResult());
        }

        [Fact]
        public void PendingTask_IsPolledUntilTheVerifiedDocument()
        {
            var (server, submit) = Passport("{\"ProcessId\":\"42\",\"Status\":\"Success\",\"Links\":[]}", Documents + "/7");

            var result = submit();

            Assert.True(result.Successful);
            Assert.Equal(new[] { "POST " + Documents, "GET " + Task, "GET " + Task },
                server.Requests.Take(3).Select(r => r.Method.Method + " " + r.RequestUri.AbsolutePath));
            Assert.Equal("Bearer credential-token", server.Requests[0].Headers.Authorization.ToString());
        }

        [Fact]
        public void FailedTask_IsAnErrorResultWithTheServersMessage()
        {
            // Inserts a Messages array after Eta, and the error result must carry its title.
            var failed = TaskJson("Failed").Replace("\"Eta\":0,", "\"Eta\":0,\"Messages\":[{\"Code\":\"40001 (422)\",\"Type\":\"Error\",\"Title\":\"We couldn't verify your passport\",\"Description\":\"Check the details\"}],");
            var (server, submit) = Passport(failed, Task);

            var result = submit();

            Assert.True(result.HasError);
            Assert.Equal("We couldn't verify your passport", result.Error.ErrorMessage.Title);
        }
    }
}
