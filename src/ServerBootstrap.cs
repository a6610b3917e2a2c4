/*
 * Builds a table of regex patterns paired with example handlers, then hands that table and port
 * 8080 to a Fss.Server.UD instance and starts it. The static fields keep the list and the server
 * reachable after StartServer sets them.
 */
namespace App.Startup {
    internal static class ServerBootstrap {
        internal static System.Random RandomSource;
        internal static Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, Fss.Server.UDFunc>> Routes;
        internal static Fss.Server.UD Server;
        internal static int Counter;

        /// <summary>
        /// Pairs a pattern with its handler in the tuple type that the route list expects.
        /// </summary>
        private static System.Tuple<string, Fss.Server.UDFunc> Route(string pattern, Fss.Server.UDFunc handler) {
            return new System.Tuple<string, Fss.Server.UDFunc>(pattern, handler);
        }

        public static void StartServer() {
            RandomSource = new System.Random();
            // In every entry, the digit after NewD matches the pattern's capture-group count. For
            // example, "^/add/([0-9]+)/([0-9]+)$" has two groups and uses NewD2, so new routes
            // follow the same pairing. Patterns without a trailing $ also match longer paths, so
            // "^/time/?" accepts "/timeout".
            Routes = Microsoft.FSharp.Collections.ListModule.OfArray(new[] {
                Route("^/reverse/([A-Za-z0-9/]*)", Fss.Server.UDFunc.NewD1(new Example.ReverseHandler())),
                Route("^/time/?", Fss.Server.UDFunc.NewD0(new Example.TimeHandler())),
                Route("^/add/([0-9]+)/([0-9]+)$", Fss.Server.UDFunc.NewD2(new Example.AddHandler())),
                Route("^/pets/([0-9]+)", Fss.Server.UDFunc.NewD1(new Example.PetsHandler())),
                Route("^/template1", Fss.Server.UDFunc.NewD0(new Example.Template1Handler())),
                Route("^/imgupload", Fss.Server.UDFunc.NewD0(new Example.ImageUploadHandler())),
                Route("^/slow/([0-9]+)$", Fss.Server.UDFunc.NewD1(new Example.SlowHandler())),
                Route("^/imgdownload", Fss.Server.UDFunc.NewD0(new Example.ImageDownloadHandler())),
                Route("^/cookieset/([A-Z0-9a-z]+)$", Fss.Server.UDFunc.NewD1(new Example.CookieSetHandler())),
                Route("^/cookieshow$", Fss.Server.UDFunc.NewD0(new Example.CookieShowHandler())),
                Route("^/headers$", Fss.Server.UDFunc.NewD0(new Example.HeadersHandler())),
                Route("^/nameargs/([A-Za-z0-9]+)$", Fss.Server.UDFunc.NewD1(new Example.NameArgsHandler())),
                Route("^/assert", Fss.Server.UDFunc.NewD0(new Example.AssertHandler())),
                Route("^/unicode1", Fss.Server.UDFunc.NewD0(new Example.Unicode1Handler())),
                Route("^/unicode2", Fss.Server.UDFunc.NewD0(new Example.Unicode2Handler())),
                Route("^/login", Fss.Server.UDFunc.NewD0(new Example.LoginHandler())),
                Route("^/index.html", Fss.Server.UDFunc.NewD0(new Example.IndexHandler())),
                Route("^/$", Fss.Server.UDFunc.NewD0(new Example.RootHandler()))
            });
            // Routes reaches the server as an F# list built by ListModule.OfArray, which keeps the
            // order written above.
            Server = new Fss.Server.UD(8080, Routes);
            Server.LogLevel = 1;
            Server.run<Microsoft.FSharp.Core.Unit>();
            // Reached only after run returns, and the ReadLine then holds the console open until a
            // line is entered.
            System.Console.Out.Write("Exitted");
            System.Console.In.ReadLine();
        }
    }
}
