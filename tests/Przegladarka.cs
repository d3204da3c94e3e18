/*
 * Serwer launches the site's start script and waits until it answers, while Przegladarka plays one
 * browser session against it. Strona holds the latest HTML and gpadres its address, and each post
 * rebuilds the form from Strona, so every call works on the page the previous one returned.
 * Regular expressions pull inputs, attributes and text out of that HTML.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace kalkulator_macierzy.Testy
{
    /// <summary>Starts the site as the README does (start.sh in its own process group) and stops the whole group.</summary>
    public class Serwer : IDisposable
    {
        public const string Adres = "http://127.0.0.1:8080/";
        /// <summary>
        /// Because this is a field initializer, the script starts before the constructor polls; the
        /// working directory is four levels above the test binaries.
        /// </summary>
        readonly Process gpstart = Process.Start(new ProcessStartInfo("setsid", "./start.sh")
        {
            WorkingDirectory = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."))
        });

        public Serwer()
        {
            using var klient = new HttpClient();
            // Polls once a second for up to 300 tries and stops early if the script exits;
            // connection failures surface as AggregateException from .Result and are retried.
            for (int i = 0; i < 300 && !gpstart.HasExited; i++, Thread.Sleep(1000))
            {
                try { if (klient.GetAsync(Adres).Result.StatusCode == HttpStatusCode.OK) return; }
                catch (AggregateException) { }
            }
            Dispose();
            throw new Exception("strona nie odpowiada pod " + Adres);
        }

        public void Dispose()
        {
            // A negative id after -- makes kill signal the whole process group, so processes
            // started by the script stop too.
            Process.Start("kill", "-TERM -- -" + gpstart.Id).WaitForExit();
            gpstart.WaitForExit();
        }
    }

    /// <summary>One session of a browser: posts the form back with its hidden fields, as the page's script does.</summary>
    public class Przegladarka
    {
        readonly HttpClient klient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        Uri gpadres = new Uri(Serwer.Adres);
        public string Strona;

        public Przegladarka() => Odpowiedz(klient.GetAsync(gpadres).Result);

        // Text, hidden and checked fields are sent, disabled ones are not; __EVENTTARGET names the control.
        public void Wyslij(string gpcel, Dictionary<string, string> zmiany)
        {
            var pola = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Strona, "<input[^>]*>"))
            {
                // Submit inputs are kept only when passed in the changes, and radios only when
                // checked; a missing value becomes empty.
                if (!m.Value.Contains("disabled") && (m.Value.Contains("checked") || !Regex.IsMatch(m.Value, "type=\"(submit|radio)\"")))
                    pola[Atrybut(m.Value, "name")] = Atrybut(m.Value, "value") ?? "";
            }
            foreach (var z in zmiany) pola[z.Key] = z.Value;
            pola["__EVENTTARGET"] = gpcel;
            var akcja = new Uri(gpadres, Atrybut(Regex.Match(Strona, "<form[^>]*>").Value, "action"));
            Odpowiedz(klient.PostAsync(akcja, new FormUrlEncodedContent(pola)).Result);
        }

        void Odpowiedz(HttpResponseMessage odpowiedz)
        {
            Assert.Equal(HttpStatusCode.OK, odpowiedz.StatusCode);
            // The address is recorded after any redirect, so the next relative form action
            // resolves against the page actually shown.
            gpadres = odpowiedz.RequestMessage.RequestUri;
            Strona = odpowiedz.Content.ReadAsStringAsync().Result;
        }

        public static string Atrybut(string znacznik, string nazwa)
        {
            // The leading space stops a match inside a longer attribute name; entities are
            // decoded, and null means the attribute is absent.
            var m = Regex.Match(znacznik, " " + nazwa + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>
        /// Returns an empty string when no input has that id.
        /// </summary>
        public string Pole(string id) => Regex.Match(Strona, "<input[^>]* id=\"" + id + "\"[^>]*>").Value;

        /// <summary>
        /// Returns the text from the element's opening tag up to the next tag.
        /// </summary>
        public string Tekst(string id) => Regex.Match(Strona, " id=\"" + id + "\"[^>]*>([^<]*)").Groups[1].Value;

        // The grid gpk read row by row.
        public int[] Liczby(int gpk, int n) =>
            Enumerable.Range(0, n * n).Select(i => int.Parse(Atrybut(Pole($"{gpk}{i / n}{i % n}"), "value"))).ToArray();

        /// <summary>
        /// wartosci must hold n·n values in row order; for example, Komorki(1, 3, …) yields keys
        /// 100 through 122.
        /// </summary>
        public static Dictionary<string, string> Komorki(int gpk, int n, params int[] wartosci) =>
            Enumerable.Range(0, n * n).ToDictionary(i => $"{gpk}{i / n}{i % n}", i => wartosci[i].ToString());
    }
}
