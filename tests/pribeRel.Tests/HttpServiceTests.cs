/*
 * Runs the HTTP service, with its pinned-certificate handler, redirect builder and date
 * synchronisation behaviour, against a local TLS server that answers raw HTTP/1.1 text produced by
 * a per-request callback. Each test starts its own TlsServer, builds a service that pins a given
 * certificate and sends one POST. It then checks the final status, the requests the server saw,
 * the synchronised server time, or the code of the thrown CodedException. The server queues each
 * request as "METHOD /path" for the test to read after the call, and disposing it cancels the
 * token shared by every step of its serving loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Date;
using pribeRel.Services.Http.Contract.Behaviours;
using pribeRel.Services.Http.Implementation;
using pribeRel.Services.Http.Implementation.Behaviours;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>The whole HTTP stack against a real TLS server; in the server time collection because the Date header sets ServerDateTime.</summary>
    [Collection("server time")]
    public class HttpServiceTests
    {
        /// <summary>
        /// The server always presents ServerCertificate, so a service pinning OtherCertificate is
        /// the mismatch case of the failure theory; both live for the whole test run.
        /// </summary>
        private static readonly X509Certificate2 ServerCertificate = CreateCertificate("CN=127.0.0.1");
        private static readonly X509Certificate2 OtherCertificate = CreateCertificate("CN=other.example.test");

        /// <summary>
        /// Makes a self-signed ECDSA P-256 certificate valid from one day before now to one day
        /// after. It is exported to PKCS#12 and loaded back, which gives an object holding its
        /// private key that outlives the disposed key and temporary certificate. SslStream needs
        /// that private key to act as the server.
        /// </summary>
        private static X509Certificate2 CreateCertificate(string subject)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            using var certificate = new CertificateRequest(subject, key, HashAlgorithmName.SHA256)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pkcs12), null);
        }

        /// <summary>
        /// Always reports internet access and ignores subscribers, so the service never sees a
        /// network change during a test.
        /// </summary>
        private sealed class InternetMonitor : IConnectionMonitor
        {
            public NetworkState CurrentState => NetworkState.Internet;
            public event HandleNetworkChange NetworkChanged { add { } remove { } }
        }

        /// <summary>
        /// LoadCertificate on RawData gives the pinned copy without a private key. The redirect
        /// builder and a single date-synchronisation behaviour make up the rest of the pipeline.
        /// </summary>
        private static HttpService Service(X509Certificate2 pinned) => new HttpService(
            new PinnedCertificateClientHandler(new FakeHttpConfig { ExpiringTransportCertificate = X509CertificateLoader.LoadCertificate(pinned.RawData) }),
            new RedirectionRequestBuilder(),
            new PostResponseBehaviour[] { new DateTimeSynchronisationBehaviour(new TestLogger()) },
            new InternetMonitor());

        /// <summary>
        /// Builds a full response head with an empty body. For example, Response("303 See Other",
        /// "Location: /next") gives the status line, the Location line, then Content-Length 0 and
        /// Connection close. The close makes the client open a new connection for a follow-up
        /// request, and the server answers only one request per connection.
        /// </summary>
        private static string Response(string status, params string[] headers) =>
            $"HTTP/1.1 {status}\r\n{string.Concat(headers.Select(header => header + "\r\n"))}Content-Length: 0\r\nConnection: close\r\n\r\n";

        private static HttpRequestMessage Post(TlsServer server) =>
            new HttpRequestMessage(HttpMethod.Post, server.Url + "/start") { Content = new StringContent("{}") };

        [Fact]
        public async Task PinnedServer_RedirectIsFollowedAndTheDateHeaderSetsServerTime()
        {
            // Truncated to whole seconds because the Date header has no fractions, and set three
            // days back so the synchronised time cannot be mistaken for the local clock.
            var serverTime = DateTimeOffset.FromUnixTimeSeconds(DateTimeOffset.UtcNow.AddDays(-3).ToUnixTimeSeconds());
            using var server = new TlsServer(ServerCertificate, request => request == "POST /start"
                ? Response("303 See Other", "Location: /next")
                : Response("200 OK", "Date: " + serverTime.ToString("R")));

            var response = await Service(ServerCertificate).SendAsync(Post(server));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The 303 is followed as a GET to /next on a second connection, so the server saw
            // exactly these two requests in this order.
            Assert.Equal(new[] { "POST /start", "GET /next" }, server.Requests);
            // The five-second window covers the time that passes between the Date header being
            // applied and this check.
            Assert.InRange(ServerDateTime.UtcNow, serverTime.UtcDateTime, serverTime.UtcDateTime.AddSeconds(5));
        }

        [Theory]
        [InlineData(false, true, "CER000001")] // the app pins another certificate
        [InlineData(true, false, "NWK000002")] // the response has no Date header
        public async Task Failure_ThrowsTheCodedException(bool pinsTheServer, bool sendsADate, string code)
        {
            // Every request gets the same answer; only the pinned certificate and the presence of
            // the Date header vary between the rows.
            using var server = new TlsServer(ServerCertificate, _ => sendsADate ? Response("200 OK", "Date: " + DateTimeOffset.UtcNow.ToString("R")) : Response("200 OK"));

            // Both failures surface as the same exception type, and only Code tells the two rows
            // apart.
            var exception = await Assert.ThrowsAsync<CodedException>(() => Service(pinsTheServer ? ServerCertificate : OtherCertificate).SendAsync(Post(server)));

            Assert.Equal(code, exception.Code);
        }

        /// <summary>
        /// An HTTPS server on 127.0.0.1 (ephemeral port) that answers each request, one per connection, with respond("METHOD /path").
        /// It serves at most 10 connections and stops on Dispose or after 30 s.
        /// </summary>
        private sealed class TlsServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, and Url reads it back from LocalEndpoint
            /// once Start has run.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// One token caps the server's life at 30 seconds and is passed to every accept,
            /// handshake, read and write, so a stalled client cannot hang a test.
            /// </summary>
            private readonly CancellationTokenSource _stop = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            private readonly ConcurrentQueue<string> _requests = new ConcurrentQueue<string>();
            private readonly Task _serving;

            public TlsServer(X509Certificate2 certificate, Func<string, string> respond)
            {
                _listener.Start();
                // The listener is started before serving moves to the thread pool. A request sent
                // as soon as the constructor returns therefore waits in the accept queue instead
                // of being refused.
                _serving = Task.Run(() => ServeAsync(certificate, respond));
            }

            public string Url => $"https://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}";

            public string[] Requests => _requests.ToArray();

            private async Task ServeAsync(X509Certificate2 certificate, Func<string, string> respond)
            {
                try
                {
                    // The loop accepts at most ten connections; the redirect test uses two.
                    for (var connection = 0; connection < 10; connection++)
                    {
                        // A cancelled accept throws OperationCanceledException, which the inner
                        // filter lets through, so the outer catch ends the loop.
                        using var client = await _listener.AcceptTcpClientAsync(_stop.Token);
                        try
                        {
                            using var tls = new SslStream(client.GetStream());
                            await tls.AuthenticateAsServerAsync(new SslServerAuthenticationOptions { ServerCertificate = certificate }, _stop.Token);
                            var request = await ReadRequestAsync(tls);
                            _requests.Enqueue(request);
                            await tls.WriteAsync(Encoding.ASCII.GetBytes(respond(request)), _stop.Token);
                        }
                        catch (Exception e) when (!(e is OperationCanceledException))
                        {
                            // e.g. a client that refuses the certificate: go on to the next connection
                        }
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
                finally
                {
                    // Stops the listener however the loop ends, so the port is freed even when
                    // Dispose is never reached.
                    _listener.Stop();
                }
            }

            // Reads the head and the body of one request; gives its method and path.
            private async Task<string> ReadRequestAsync(Stream stream)
            {
                // Reads one byte at a time so nothing past the blank line that ends the head is
                // consumed. The body is then read by its declared length.
                var head = new List<byte>();
                var one = new byte[1];
                while (!Encoding.ASCII.GetString(head.ToArray()).EndsWith("\r\n\r\n", StringComparison.Ordinal))
                {
                    await stream.ReadExactlyAsync(one, _stop.Token);
                    head.Add(one[0]);
                }

                var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                // Takes the first Content-Length field, matched case-insensitively, or 0 when
                // there is none, as for the GET after a redirect. Reading that many body bytes
                // keeps the response from being written before the request is fully read.
                var length = lines.Select(line => line.Split(':', 2))
                    .Where(field => field.Length == 2 && field[0].Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    .Select(field => int.Parse(field[1].Trim()))
                    .FirstOrDefault();
                await stream.ReadExactlyAsync(new byte[length], _stop.Token);
                // Keeps the first two space-separated parts of the request line: "POST /start
                // HTTP/1.1" becomes "POST /start".
                return string.Join(" ", lines[0].Split(' ').Take(2));
            }

            /// <summary>
            /// Cancels first so any pending accept or read ends, then stops the listener, then
            /// waits up to five seconds for the loop, so no server outlives its test.
            /// </summary>
            public void Dispose()
            {
                _stop.Cancel();
                _listener.Stop();
                _serving.Wait(TimeSpan.FromSeconds(5));
            }
        }
    }
}
