/*
 * Tests RulesEngine on processes built the way the session holds them. Next makes a post link
 * under process 42, and Shape builds process 42 whose links start with its own get link, followed
 * by the given next links; it sets the process state, current resource, authentication state, and
 * optionally an upgrade-page link. Shapes pairs each process with the business state FindNextState
 * must give it. AllStates is checked for which document states the dashboard lists.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Uri.Droid;
using Xunit;

namespace pribeRel.Tests
{
    public class RulesEngineTests
    {
        private readonly RulesEngine _engine = new RulesEngine(new UriService());

        private static ResourceLink Next(string path) => new ResourceLink("/api/v1/poi/42" + path, "post", AuthenticationType.Credential, TargetType.Api);

        /// <summary>A process with the given next links (the process's own link is always there), as the session holds it.</summary>
        private static ProcessInformation Shape(
            IEnumerable<ResourceLink> links,
            ProcessState processState = ProcessState.Pending,
            string currentResource = null,
            AuthenticationState authenticated = AuthenticationState.AuthenticatedPasswordOnly,
            bool upgrade = false)
        {
            var process = new Process { ProcessId = "42", ProcessState = processState, CurrentResource = currentResource };
            // The cast needs CurrentLinks to be a List, since links are added to it in place.
            var currentLinks = (List<ResourceLink>)process.CurrentLinks;
            currentLinks.Add(new ResourceLink("/api/v1/poi/42", "get", AuthenticationType.Credential, TargetType.Poi));
            currentLinks.AddRange(links);
            // An upgrade link is given only when asked for; otherwise it is null.
            return new ProcessInformation(process, authenticated, new[] { Capability.FvsPassport }, 
                upgrade ? new ResourceLink("https://store.example/pribeRel", "get", AuthenticationType.None, TargetType.UpgradePage) : null,
                false, new[] { DeviceCapability.Camera });
        }

        public static IEnumerable<object[]> Shapes()
        {
            var documents = new[] { Next("/documents/passportDocuments"), Next("/documents/driverLicenceDocuments") };
            yield return new object[] { Shape(new[] { Next("/email") }), BusinessState.Email };
            yield return new object[] { Shape(new[] { Next("/emailVerification") }), BusinessState.EmailVerification };
            yield return new object[] { Shape(new[] { Next("/personalDetails") }), BusinessState.PersonalDetails };
            // With only document links the state is ZeroProofing, as it is for a successful
            // process with no links at all.
            yield return new object[] { Shape(documents), BusinessState.ZeroProofing };
            yield return new object[] { Shape(new ResourceLink[0], ProcessState.Success), BusinessState.ZeroProofing };
            // A locked process goes to the dashboard even though it offers document links.
            yield return new object[] { Shape(documents, ProcessState.Locked), BusinessState.Dashboard };
            // Expired authentication gives Logout whatever the links offer.
            yield return new object[] { Shape(documents, authenticated: AuthenticationState.Expired), BusinessState.Logout };
            // The upgrade link outweighs the email link that would otherwise give Email.
            yield return new object[] { Shape(new[] { Next("/email") }, upgrade: true), BusinessState.VersionUpgrade };
            yield return new object[]
            {
                Shape(new[] { Next("/facialVerification") }, currentResource: "/api/v1/poi/42/documents/passportDocuments/7"),
                BusinessState.FacialVerification
            };
        }

        [Theory]
        [MemberData(nameof(Shapes))]
        public void FindNextState_IsTheStateOfTheFirstRuleTheProcessSatisfies(ProcessInformation process, BusinessState expected)
        {
            Assert.Equal(expected, _engine.FindNextState(process));
        }

        [Fact]
        public void AllStates_ListsTheDocumentsTheDashboardOffers()
        {
            // Only passport and medicare links are given, so driver licence must be missing from
            // the states.
            var states = _engine.AllStates(Shape(new[] { Next("/documents/passportDocuments"), Next("/documents/medicareDocuments") })).ToList();

            Assert.Contains(BusinessState.Passport, states);
            Assert.Contains(BusinessState.Medicare, states);
            Assert.DoesNotContain(BusinessState.DriverLicence, states);
        }
    }
}
