module Example
open System
open Fss.Server

let pets = [| "cat"; "dog"; "fish" |]

type ReverseHandler() = inherit H1(fun _ s -> String(Array.rev (s.ToCharArray())))
type TimeHandler() = inherit H0(fun _ -> DateTime.Now.ToString "yyyy-MM-dd HH:mm:ss")
type AddHandler() = inherit H2(fun _ a b -> string (bigint.Parse a + bigint.Parse b))
type PetsHandler() = inherit H1(fun _ n -> String.Join(", ", Array.init (int n) (fun _ -> pets.[Random.Shared.Next pets.Length])))
type Template1Handler() = inherit H0(fun c -> "<h1>Hello {{name}}</h1>".Replace("{{name}}", Net.WebUtility.HtmlEncode c.Request.QueryString.["name"]))
type ImageUploadHandler() =
    inherit H0(fun c ->
        if c.Request.HttpMethod <> "POST" then "Send a POST" else
        use f = IO.File.Create "upload.jpg"
        c.Request.InputStream.CopyTo f
        sprintf "Received %d bytes" f.Length)
type ImageDownloadHandler() =
    inherit H0(fun c ->
        let b = IO.File.ReadAllBytes "upload.jpg"
        c.Response.ContentType <- "image/jpeg"
        c.Response.OutputStream.Write(b, 0, b.Length)
        "")
type SlowHandler() = inherit H1(fun _ n -> Threading.Thread.Sleep(1000 * int n); sprintf "Waited %s seconds" n)
type CookieSetHandler() = inherit H1(fun c v -> c.Response.AddHeader("Set-Cookie", sprintf "cookie=%s; Path=/" v); "Cookie set")
type CookieShowHandler() = inherit H0(fun c -> match c.Request.Headers.["Cookie"] with null -> "No cookie" | s -> s)
type HeadersHandler() = inherit H0(fun c -> let h = c.Request.Headers in String.Join("<br>", h.AllKeys |> Array.map (fun k -> k + ": " + h.[k])))
type NameArgsHandler() =
    inherit H1(fun c n -> let q = c.Request.QueryString in String.Join("<br>", Array.append [| n |] (q.AllKeys |> Array.map (fun k -> k + ": " + q.[k]))))
type AssertHandler() = inherit H0(fun _ -> failwith "Assertion failed")
type Unicode1Handler() = inherit H0(fun _ -> "Café, naïve")
type Unicode2Handler() = inherit H0(fun _ -> "你好，世界 😀")
type LoginHandler() =
    inherit H0(fun c ->
        let q = Web.HttpUtility.ParseQueryString((new IO.StreamReader(c.Request.InputStream)).ReadToEnd())
        if String.IsNullOrEmpty q.["user"] || String.IsNullOrEmpty q.["password"] then
            "<form method=post action=/login><input name=user><input name=password type=password><input type=submit></form>"
        else c.Response.AddHeader("Set-Cookie", "user=" + q.["user"]); "Logged in as " + q.["user"])
type IndexHandler() =
    inherit H0(fun _ ->
        "/reverse/abc /time /add/3/4 /pets/3 /template1?name=Ann /imgupload /slow/1 /imgdownload /cookieset/abc /cookieshow /headers /nameargs/bob?a=1 /assert /unicode1 /unicode2 /login /index.html /".Split ' '
        |> Array.map (fun u -> sprintf "<a href=\"%s\">%s</a>" u u) |> String.concat "<br>")
type RootHandler() = inherit IndexHandler()
