/*
 * Drives the matrix calculator page end to end over HTTP: each test opens a fresh browser session
 * against the site the shared fixture keeps running, posts form changes, then reads input values
 * and message text back from the returned HTML. Grid cells are inputs whose three-digit ids are
 * grid number, row and column; grids 1 and 2 hold A and B, and grid 3 holds the result.
 */
using Xunit;
using static kalkulator_macierzy.Testy.Przegladarka;

namespace kalkulator_macierzy.Testy
{
    /// <summary>
    /// xUnit creates one Serwer for all tests in this class and disposes of it after the last one.
    /// </summary>
    public class Kalkulator : IClassFixture<Serwer>
    {
        const string gpzlymin = "minimalna wartość nie może być większa od maksymalna";

        /// <summary>
        /// The create button's value is passed explicitly because Wyslij sends submit inputs only
        /// when they are given in the changes; the same browser is returned so calls can be
        /// chained.
        /// </summary>
        static Przegladarka Utworz(Przegladarka p, string rozmiar)
        {
            p.Wyslij("", new() { ["gpmatrix"] = rozmiar, ["gpcreatematrix"] = "Utwórz macierze" });
            return p;
        }

        /// <summary>
        /// Counts grid cells by their three-digit ids, so a size of 4 gives 3 × 16 = 48.
        /// </summary>
        static int Siatki(Przegladarka p) => System.Text.RegularExpressions.Regex.Matches(p.Strona, "<input[^>]* id=\"\\d{3}\"").Count;

        [Fact]
        public void PierwszaWizytaPokazujeRozmiarIZamknij()
        {
            var p = new Przegladarka();
            Assert.NotEmpty(p.Pole("gpmatrix"));
            Assert.NotEmpty(p.Pole("gpcreatematrix"));
            Assert.DoesNotContain("gppanel1", p.Strona);
            Assert.Equal(0, Siatki(p));
            Assert.Equal("window.close();return false;", Atrybut(p.Pole("gpzamknij"), "onclick"));
        }

        [Fact]
        public void RozmiarBudujeTrzySiatkiZer()
        {
            var p = Utworz(new Przegladarka(), "4");
            Assert.Matches("action=\"/?Pol.aspx\"", p.Strona);
            Assert.Equal(48, Siatki(p));
            foreach (var gpk in new[] { 1, 2, 3 }) Assert.Equal(new int[16], p.Liczby(gpk, 4));
            // Each rejected size must show the message and leave the existing 4×4 grids in place.
            foreach (var zly in new[] { "11", "dwa", "" })
            {
                Utworz(p, zly);
                Assert.Equal("rozmiar musi być liczbą całkowitą od 1 do 10", p.Tekst("gpvsize"));
                Assert.Equal(48, Siatki(p));
            }
        }

        [Fact]
        public void ObliczaSumeRozniceIIloczyn()
        {
            var p = Utworz(new Przegladarka(), "3");
            // A is [1,2,3;4,5,6;7,8,10] and B is [2,0,1;1,3,0;0,1,4]; cell 100 is named as the
            // event target, and the sum comes from the default operation.
            var zmiany = Komorki(1, 3, 1, 2, 3, 4, 5, 6, 7, 8, 10);
            foreach (var z in Komorki(2, 3, 2, 0, 1, 1, 3, 0, 0, 1, 4)) zmiany.Add(z.Key, z.Value);
            p.Wyslij("100", zmiany);
            Assert.Equal("+", p.Tekst("op"));
            Assert.Equal(new[] { 3, 2, 4, 5, 8, 6, 7, 9, 14 }, p.Liczby(3, 3));
            p.Wyslij("gpwybor", new() { ["gpwybor"] = "2" });
            Assert.Equal("-", p.Tekst("op"));
            Assert.Equal(new[] { -1, 2, 2, 3, 2, 6, 7, 7, 6 }, p.Liczby(3, 3));
            p.Wyslij("gpwybor", new() { ["gpwybor"] = "3" });
            Assert.Equal("*", p.Tekst("op"));
            // First result row: 1·2+2·1+3·0 = 4, 1·0+2·3+3·1 = 9, 1·1+2·0+3·4 = 13.
            Assert.Equal(new[] { 4, 9, 13, 13, 21, 28, 22, 34, 47 }, p.Liczby(3, 3));
        }

        [Fact]
        public void KomorkaNieLiczbaJestCzerwona()
        {
            var p = Utworz(new Przegladarka(), "2");
            // A non-numeric cell turns red and disables the operation choice until it holds a
            // number again.
            p.Wyslij("101", new() { ["101"] = "x" });
            Assert.Contains("color:Red", p.Pole("101"));
            Assert.Contains("disabled", p.Pole("gpwybor_0"));
            p.Wyslij("101", new() { ["101"] = "7" });
            Assert.DoesNotContain("disabled", p.Pole("gpwybor_0"));
            p.Wyslij("201", new() { ["201"] = "y" });
            Assert.Contains("color:Red", p.Pole("201"));
            // B must still read as four zeros after the rejected entry.
            Assert.Equal(new int[4], p.Liczby(2, 2));
        }

        [Fact]
        public void GenerujeAiBzZakresu()
        {
            var p = Utworz(new Przegladarka(), "3");
            p.Wyslij("", new() { ["amin"] = "-5", ["amax"] = "5", ["gpgena"] = "Generuj A" });
            var a = p.Liczby(1, 3);
            Assert.All(a, x => Assert.InRange(x, -5, 5));
            // With B still all zeros, the result grid equals A.
            Assert.Equal(a, p.Liczby(3, 3));
            p.Wyslij("", new() { ["bmin"] = "10", ["bmax"] = "20", ["gpgenb"] = "Generuj B" });
            var b = p.Liczby(2, 3);
            Assert.All(b, x => Assert.InRange(x, 10, 20));
            Assert.Equal(a.Zip(b, (x, y) => x + y), p.Liczby(3, 3));
            // The bounds persist between posts because Wyslij resends the page's inputs, and an
            // inverted range must leave A unchanged.
            p.Wyslij("", new() { ["amin"] = "5", ["amax"] = "1", ["gpgena"] = "Generuj A" });
            Assert.Equal(gpzlymin, p.Tekst("err_maca"));
            Assert.Equal(a, p.Liczby(1, 3));
            p.Wyslij("", new() { ["bmin"] = "5", ["bmax"] = "1", ["gpgenb"] = "Generuj B" });
            Assert.Equal(gpzlymin, p.Tekst("err_macb"));
            Assert.Equal(b, p.Liczby(2, 3));
            p.Wyslij("", new() { ["amin"] = "", ["gpgena"] = "Generuj A" });
            Assert.Equal("liczba całkowita od -100 do 100", p.Tekst("gpvpustyamin"));
            Assert.Equal(a, p.Liczby(1, 3));
            // amin is set back to a valid value so that bmax is the only empty bound.
            p.Wyslij("", new() { ["amin"] = "-5", ["bmax"] = "", ["gpgenb"] = "Generuj B" });
            Assert.Equal("liczba całkowita od -100 do 100", p.Tekst("gpvpustybmax"));
            Assert.Equal(b, p.Liczby(2, 3));
        }
    }
}
