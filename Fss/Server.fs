module Fss.Server
open System.Net
open System.Text.RegularExpressions

// Handler kinds for patterns with no, one and two capture groups.
type H0(f : HttpListenerContext -> string) = member _.Run = f
type H1(f : HttpListenerContext -> string -> string) = member _.Run = f
type H2(f : HttpListenerContext -> string -> string -> string) = member _.Run = f
type UDFunc = D0 of H0 | D1 of H1 | D2 of H2

// Serves each request on its own thread through the first pattern that matches its path.
type UD(port : int, urls : (string * UDFunc) list) =
    member val LogLevel = 0 with get, set
    member this.run<'a>() =
        let l = new HttpListener()
        l.Prefixes.Add(sprintf "http://*:%d/" port)
        l.Start()
        while l.IsListening do
            let c = l.GetContext()
            System.Threading.Thread(fun () -> this.Serve c).Start()
    member private this.Serve(c : HttpListenerContext) =
        let r, path = c.Response, c.Request.Url.AbsolutePath
        let body =
            try
                match urls |> List.tryPick (fun (p, f) -> let m = Regex.Match(path, p) in if m.Success then Some(f, m.Groups) else None) with
                | Some(D0 h, _) -> h.Run c
                | Some(D1 h, g) -> h.Run c g.[1].Value
                | Some(D2 h, g) -> h.Run c g.[1].Value g.[2].Value
                | None -> r.StatusCode <- 404; "Not found"
            with e -> r.StatusCode <- 500; e.Message
        if isNull r.ContentType then r.ContentType <- "text/html; charset=utf-8"
        let b = System.Text.Encoding.UTF8.GetBytes body
        r.OutputStream.Write(b, 0, b.Length)
        if this.LogLevel >= 1 then printfn "%s %s %d" c.Request.HttpMethod path r.StatusCode
        r.Close()
