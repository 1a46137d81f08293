// Replacement for BestHTTP, an HTTP client that can't be had here: Send does the request with
// System.Net.Http (which follows HttpClient.DefaultProxy, so http_proxy) and then calls back.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }

    public delegate void OnRequestFinishedDelegate(HTTPRequest request, HTTPResponse response);

    public class HTTPRequest
    {
        readonly Uri uri;
        readonly HTTPMethods method;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> fields = new();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.method = method;
            this.callback = callback;
        }

        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));

        /// <summary>A failed request calls back with a null response; what the callback throws is printed.</summary>
        public HTTPRequest Send()
        {
            HTTPResponse response = null;
            try
            {
                using var client = new HttpClient();
                var reply = (method == HTTPMethods.Post ? client.PostAsync(uri, new FormUrlEncodedContent(fields)) : client.GetAsync(uri)).Result;
                response = new HTTPResponse(reply.Content.ReadAsByteArrayAsync().Result, reply.IsSuccessStatusCode);
            }
            catch (Exception e) { Console.WriteLine($"BestHTTP: {uri} failed: {e.GetBaseException().Message}"); }
            try { callback(this, response); }
            catch (Exception e) { Console.WriteLine("BestHTTP: callback threw " + e); }
            return this;
        }
    }

    public class HTTPResponse
    {
        readonly byte[] data;
        public HTTPResponse(byte[] data, bool isSuccess) => (this.data, IsSuccess) = (data, isSuccess);

        /// <summary>Whether the reply's status is 2xx.</summary>
        public bool IsSuccess { get; }

        public string DataAsText => System.Text.Encoding.UTF8.GetString(data);

        /// <summary>The image's width and height, read from the PNG header.</summary>
        public Texture2D DataAsTexture2D => new(BigEndian(16), BigEndian(20));

        int BigEndian(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }
}
