/*
 * Runs the VOA program's checks against update manifests that are served from temporary files or a
 * local HTTP listener. Each test points the program at its manifest by overwriting the UpdateUrl
 * setting before the check runs. Other checks confirm that every bitmap resource loads and that
 * the main window stays open when the manifest names the current version.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using VOA.Properties;
using Xunit;

namespace VOA.Tests
{
    public class VOATests
    {
        static string Manifest(string name, string version)
        {
            // Name and version are inserted unescaped, so they must not contain quotes or angle
            // brackets.
            return "<update><soft name=\"" + name + "\" version=\"" + version + "\" /></update>";
        }

        static void UseManifestFile(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            // A file URI lets WebClient read the manifest from disk, so no network is needed.
            Settings.Default["UpdateUrl"] = new Uri(path).AbsoluteUri;
        }

        [Fact]
        public void EveryBitmapOfResourcesLoads()
        {
            // Resource properties are looked up as non-public static ones.
            foreach (PropertyInfo property in typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (property.PropertyType == typeof(Bitmap))
                {
                    Assert.NotNull(property.GetValue(null));
                }
            }
        }

        [Fact]
        public void MainWindowChecksForUpdateOnLoadAndStaysOpenWhenNoNewerVersion()
        {
            string version = AssemblyName.GetAssemblyName(Application.ExecutablePath).Version.ToString();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:18080/");
            listener.Start();
            Settings.Default["UpdateUrl"] = "http://localhost:18080/update.xml";
            Task served = Task.Run(() =>
            {
                // The listener answers exactly one request, with a manifest naming the
                // executable's own version, so no update is newer.
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(Manifest("VOA", version));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            using (voastandard form = new voastandard())
            {
                form.Show();
                // Fails if no request reaches the listener within five seconds.
                Assert.True(served.Wait(5000));
                Assert.True(form.Visible);
            }
            listener.Stop();
        }

        [Fact]
        public void IsUpdateOnlyWhenTheManifestNamesANewerVersionOfTheSoft()
        {
            SoftUpdate su = new SoftUpdate(typeof(SoftUpdate).Assembly.Location, "VOA");

            UseManifestFile(Manifest("VOA", "1.0.1.0"));
            Assert.True(su.IsUpdate);
            UseManifestFile(Manifest("VOA", "1.0.0.0"));
            Assert.False(su.IsUpdate);
            UseManifestFile(Manifest("Other", "9.0.0.0"));
            Assert.False(su.IsUpdate);
            // Reading a missing file fails, and IsUpdate lets that exception through.
            Settings.Default["UpdateUrl"] = new Uri(Path.Combine(Path.GetTempPath(), "no-such-manifest.xml")).AbsoluteUri;
            Assert.ThrowsAny<Exception>(() => su.IsUpdate);
        }
    }
}
