/*
 * Ships crash logs to the server in the background. The crash reporter holds the identifiers of
 * logs to ship, and Ship(exception) first registers the current session's exception among them.
 * The background loop runs only when the current principal has a system identity. It posts each
 * non-empty log with the identity as producer. An identifier is removed from the crash reporter
 * only after a successful post, or when its log is empty. Anything left is picked up by the next
 * call to Ship.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Date;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Component.LogShipperComponent
{
    /// <summary>
    /// Ships the logs of the sessions that crashed (the crash reporter keeps their identifiers) to the server,
    /// on behalf of the identity of the current session. A log stays registered as crashed until it has been shipped.
    /// </summary>
    public class LogShipperComponent : BaseComponent, ILogShipperComponent
    {
        private const string UnknownErrorCode = "UNK000001";

        private readonly ILogger _logger;
        private readonly ICrashReporter _crashReporter;
        private readonly IRepository<LogShippingBusinessRequestModel, LogShippingBusinessResponseModel> _logShipperRepository;

        public LogShipperComponent(
            IApplication application,
            IMapper mapper,
            ILogger logger,
            ICrashReporter crashReporter,
            IRepository<LogShippingBusinessRequestModel, LogShippingBusinessResponseModel> logShipperRepository) : base(application, mapper)
        {
            _logger = logger;
            _crashReporter = crashReporter;
            _logShipperRepository = logShipperRepository;
        }

        /// <summary>
        /// Ships the logs of the sessions that crashed, in the background.
        /// </summary>
        public void Ship()
        {
            // Fire-and-forget: the caller is not blocked and never sees a failure. Any exception,
            // such as a failed file read partway through the loop, ends this run and is logged
            // here instead.
            Task.Run(async () =>
            {
                try
                {
                    await ShipCrashedLogsAsync();
                }
                catch (Exception exception)
                {
                    // A CodedException keeps its own code in the log; any other exception is
                    // logged under the generic unknown code.
                    _logger.Error("Unable to ship the logs", exception, (exception as CodedException)?.Code ?? UnknownErrorCode);
                }
            });
        }

        /// <summary>
        /// Registers the exception that ended the session in a dead end as a crash of this session, then ships the logs.
        /// </summary>
        public void Ship(Exception exception)
        {
            // Registering before shipping puts this session's identifier in the list the
            // background run reads, so the crash that ended the session is shipped in the same
            // pass.
            _crashReporter.Log(exception, (exception as CodedException)?.Code ?? UnknownErrorCode);
            Ship();
        }

        private async Task ShipCrashedLogsAsync()
        {
            var principal = Application.CurrentSession.AuthenticatedContext.Current;
            // Without a system identity nothing is shipped and nothing is removed. The identifiers
            // stay registered for a later call made once the session has an identity.
            if (principal == null || !principal.HasSystemIdentity)
            {
                _logger.Debug("The logs are shipped once the session has an identity");
                return;
            }

            var identity = principal.PribeRelentity;
            var producer = new ResourceLink($"/api/v1/identities/{identity.IdentityId}", "get", AuthenticationType.Bearer, TargetType.Identities);
            var link = new ResourceLink("/api/v1/logs", "post", AuthenticationType.Bearer, TargetType.Api);

            // ToList takes a snapshot because the loop removes identifiers from the crash reporter
            // while it walks them.
            foreach (var identifier in _crashReporter.GetCrashedLogIdentifiers().ToList())
            {
                var log = GetLog(identifier);
                // An empty or whitespace log has nothing to ship. Its identifier is dropped so it
                // is not retried on every call.
                if (string.IsNullOrWhiteSpace(log))
                {
                    _crashReporter.Remove(identifier);
                    continue;
                }

                var result = await _logShipperRepository.CreateAsync(
                    new LogShippingBusinessRequestModel(producer, ServerDateTime.UtcNow, identity.EmailAddress, log), link);

                // A failed post leaves the identifier in place, so that log is tried again by the
                // next Ship.
                if (!result.HasError)
                {
                    _crashReporter.Remove(identifier);
                }
            }
        }

        private string GetLog(string identifier)
        {
            // The running session's log is still being written, so it is read through the logger,
            // not from its files.
            if (identifier == _logger.Identifier)
            {
                return _logger.GetCurrentLog();
            }

            // Log files of past sessions are read oldest write first and joined with new lines.
            // The shipped text is therefore in the order the files were written.
            return string.Join(Environment.NewLine, _logger.GetLogFiles(identifier)
                .OrderBy(file => file.LastWriteTimeUtc)
                .Select(file => File.ReadAllText(file.FullName)));
        }
    }
}
