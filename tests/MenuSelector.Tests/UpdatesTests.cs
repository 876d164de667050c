/*
 * Tests the menu's updates, information and links against an HTTP server that runs in the test
 * itself on a loopback port. The constructor starts the listener, starts Serve on a background
 * thread, loads every file of the update-server folder into a dictionary keyed by request path,
 * points the version file's and the menu's links at the server, and enters a new current folder
 * holding a re-signed Menu.xml. Tests replace dictionary entries before the code under test
 * fetches them, and Serve looks each request up afresh. Dispose stops the listener, which ends the
 * serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Renreza.Cryptography;
using Xunit;

namespace Renreza.MenuSelector.Tests
{
    /// <summary>
    /// The updates, information and links that the Link table names, against a loopback server that answers as the
    /// update-server stand-in's does (HTTP/1.0, closing each connection) and serves the stand-in's files.
    /// </summary>
    public class UpdatesTests : IDisposable
    {
        private static readonly string StandIn = Path.Combine(TestFolder.Output, "update-server");

        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint once the
        /// listener has started.
        /// </summary>
        private readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Keys are request paths such as "/Version.xml"; values are the full response bodies.
        /// </summary>
        private readonly Dictionary<string, string> files = new Dictionary<string, string>();
        private readonly string address;
        /// <summary>
        /// Volatile so that the server thread sees the flag that Dispose sets on another thread.
        /// </summary>
        private volatile bool stopped;

        public UpdatesTests()
        {
            server.Start();
            address = string.Format("http://localhost:{0}/", ((IPEndPoint)server.LocalEndpoint).Port);
            // A background thread, so a thread blocked in AcceptTcpClient does not keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();

            foreach (string file in Directory.GetFiles(StandIn))
            {
                // For example, a file named Information.txt is served at "/Information.txt".
                files["/" + Path.GetFileName(file)] = File.ReadAllText(file);
            }
            files["/Version.xml"] = files["/Version.xml"].Replace("http://localhost:8765/", address);

            // The shipped menu, its links pointed at this server and signed again as its publisher does.
            File.WriteAllText(Path.Combine(TestFolder.Enter(), "Menu.xml"), File.ReadAllText("Menu.xml").Replace("http://localhost:8765/", address));
            // The Replace changed the signed content, so the file is signed again with the test
            // key.
            SignXml.Sign("Menu.xml", TestFolder.PrivateKeyFile);
        }

        public void Dispose()
        {
            // Set before Stop, so the exception that Stop raises in AcceptTcpClient makes Serve
            // return instead of looping again.
            stopped = true;
            server.Stop();
        }

        [Fact]
        public void InformationThenUpdateBringsTheNewMenu()
        {
            // The new menu also renames a dish and a cuisine that the shipped one has.
            File.WriteAllText("new.xml", files["/Menu.xml"].Replace("\"Dal\"", "\"Dal Tadka\"").Replace("\"Indian\"", "\"North Indian\""));
            // Signed, so the download passes verification, unlike the unsigned change in
            // AlteredDownloadIsRefused.
            SignXml.Sign("new.xml", TestFolder.PrivateKeyFile);
            files["/Menu.xml"] = File.ReadAllText("new.xml");
            MenuRepository repository = new MenuRepository();
            Updates updates = repository.GetUpdates();

            // A user's pauses between the commands: a stream left open then keeps its connection busy.
            Assert.Equal(File.ReadAllText(Path.Combine(StandIn, "Information.txt")), updates.GetInformationData());
            Thread.Sleep(300);
            Assert.True(updates.IsUpdateAvailable());
            Thread.Sleep(300);
            Assert.True(updates.DownloadUpdate());

            repository.Reload();
            repository.CreateSearchColumns();

            Assert.Equal(new[] { "Dal Tadka", "Palak Paneer" }, repository.GetMenuItems("Cusine='1' and PrepTime + CookTime <= 40").Select(i => i.Name));
            Assert.Contains("North Indian", repository.Cusines.Select(c => c.Name));
            Assert.True(SignXml.Verify("Menu.xml"));
        }

        [Fact]
        public void AlteredDownloadIsRefused()
        {
            // Changed without signing again, so the served menu's signature no longer matches its
            // content.
            files["/Menu.xml"] = files["/Menu.xml"].Replace("Palak Paneer", "Paneer Tikka");
            string shipped = File.ReadAllText("Menu.xml");
            Updates updates = new MenuRepository().GetUpdates();

            Assert.True(updates.IsUpdateAvailable());
            Assert.False(updates.DownloadUpdate());
            // A refused download leaves the local Menu.xml exactly as it was shipped.
            Assert.Equal(shipped, File.ReadAllText("Menu.xml"));
        }

        [Fact]
        public void HistoryStillShapesTheListsAfterReload()
        {
            MenuRepository repository = new MenuRepository();
            // Marks this dish false in the history, which lives under the XDG_CONFIG_HOME folder
            // that TestFolder sets.
            MyMenuItemXml.UpdateMenuItem(repository.GetMenuItems("Name='Shrimp Fried Rice'")[0], false);
            Assert.DoesNotContain("Shrimp Fried Rice", repository.GetTryNewItems("Cusine='4'").Select(i => i.Name));
            MyMenuItemXml.UpdateMenuItem(repository.GetMenuItem(1), true);

            // The new menu no longer has Dal, which the history holds.
            File.WriteAllLines("Menu.xml", File.ReadAllLines("Menu.xml").Where(line => !line.Contains("\"Dal\"")));
            // Signed again after the lines are removed, so Reload accepts the shortened menu.
            SignXml.Sign("Menu.xml", TestFolder.PrivateKeyFile);
            repository.Reload();

            Assert.DoesNotContain("Shrimp Fried Rice", repository.GetTryNewItems("Cusine='4'").Select(i => i.Name));
            // After the reload, the history still keeps the dish out of the try-new list and puts
            // it first among the recommendations.
            Assert.Equal("Shrimp Fried Rice", repository.GetRecommendations("Cusine='4'")[0].Name);
        }

        [Fact]
        public void LinksAreReadAndAMissingLinkIsNamed()
        {
            Assert.Equal(new Uri(address + "about"), new MenuRepository().GetUpdates().linkInfo.GetLink(LinkTypes.AboutUs));

            // Renumbering the link leaves no link with Id 8, and the test expects ReportAProblem
            // to have no link as a result.
            File.WriteAllText("Menu.xml", File.ReadAllText("Menu.xml").Replace("<Link Id=\"8\"", "<Link Id=\"9\""));
            LinkInfo links = new MenuRepository("Menu.xml", true).GetUpdates().linkInfo;

            Assert.Equal("No link information exist in input file for link type ReportAProblem", Assert.ThrowsAny<Exception>(() => links.GetLink(LinkTypes.ReportAProblem)).Message);
        }

        private void Serve()
        {
            while (true)
            {
                try
                {
                    using (TcpClient client = server.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader request = new StreamReader(stream);
                        // A request line such as "GET /Menu.xml HTTP/1.1" splits into three parts,
                        // and the second part, "/Menu.xml", is the key.
                        string path = request.ReadLine().Split(' ')[1];
                        // Reads and discards the header lines up to the blank line that ends them.
                        while (request.ReadLine().Length > 0)
                        {
                        }

                        string body;
                        // Content-Length counts UTF-8 bytes, not characters; for example, "é" is
                        // one character but two bytes.
                        byte[] answer = Encoding.UTF8.GetBytes(files.TryGetValue(path, out body)
                            ? string.Format("HTTP/1.0 200 OK\r\nContent-Length: {0}\r\n\r\n{1}", Encoding.UTF8.GetByteCount(body), body)
                            : "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n");
                        // The answer is HTTP/1.0, and the using block closes the connection after
                        // this single response.
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception)
                {
                    // An error while the server is running only drops that connection; once
                    // Dispose has set the flag, the loop ends.
                    if (stopped)
                    {
                        return;
                    }
                }
            }
        }
    }
}
