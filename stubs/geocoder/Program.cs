// Stand-in for the Google Geocoding web service (see README): answers
// GET .../geocode/json?address=A&key=K on 127.0.0.1 from a tab-separated gazetteer
// (address, formatted address, lat, lng), looked up case-insensitively.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

static class Geocoder
{
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: geocoder GAZETTEER.tsv [PORT]");
            return 2;
        }
        var places = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        foreach (string line in File.ReadAllLines(args[0]))
        {
            string[] f = line.Split('\t');
            if (f.Length >= 4) places[f[0].Trim()] = f;
        }
        string port = args.Length > 1 ? args[1] : "8095";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("geocoder listening on http://127.0.0.1:" + port + "/maps/api/geocode/json");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string address = (ctx.Request.QueryString["address"] ?? "").Trim();
            string[] place;
            string json;
            // The key is never checked and a match carries only formatted_address and
            // geometry.location; the real service also returns fields such as address_components,
            // place_id and types, and REQUEST_DENIED for a missing or bad key.
            if (ctx.Request.Url.AbsolutePath.EndsWith("/geocode/json") && places.TryGetValue(address, out place))
                json = "{\"status\":\"OK\",\"results\":[{\"formatted_address\":" + Quote(place[1].Trim())
                    + ",\"geometry\":{\"location\":{\"lat\":" + Number(place[2]) + ",\"lng\":" + Number(place[3]) + "}}}]}";
            else
                json = "{\"status\":\"ZERO_RESULTS\",\"results\":[]}";
            byte[] body = Encoding.UTF8.GetBytes(json);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }

    static string Number(string s)
    {
        return double.Parse(s.Trim(), CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
    }

    static string Quote(string s)
    {
        return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
