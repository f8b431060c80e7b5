/*
 * Wraps RestSharp calls that send a request to a full URL and deserialize the JSON body into the
 * requested type with Newtonsoft.Json. Each method builds and disposes its own RestClient. Each
 * throws the response's ErrorException when no content came back, and replaces a null result with
 * a new instance. Only the Tuple variants return the HTTP status code; the others deserialize
 * whatever body arrived, whatever the status.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace VelviMex.Core.Helpers;

public static class RestHelper
{
    public static Response Post<Response, Model>(string url, Model model)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();
        // AddBody leaves serialization of the model to RestSharp. The request has no resource
        // path, so url must be the whole endpoint.
        request.AddBody(model);
        var response = client.Execute(request, Method.Post);
        // If ErrorException is also null, throwing a null reference raises NullReferenceException.
        // Malformed JSON throws from JsonConvert instead.
        var result = JsonConvert.DeserializeObject<Response>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<Response>();
        return result;
    }

    public static Tuple<Response, HttpStatusCode> PostWithTuple<Response, Model>(string url, Model model)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();
        request.AddBody(model);
        var response = client.Execute(request, Method.Post);
        var result = JsonConvert.DeserializeObject<Response>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<Response>();
        // The status code is returned beside the result, so a caller can detect a non-success
        // reply whose body still deserialized.
        return new Tuple<Response, HttpStatusCode>(result, response.StatusCode);
    }

    public static async Task<T> GetAsync<T>(string url, KeyValuePair<string, string>[] queryParams)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();
        // Each pair is appended as a query parameter in array order. A null array throws in the
        // foreach.
        foreach (var queryParam in queryParams)
            request.AddQueryParameter(queryParam.Key, queryParam.Value);

        var response = await client.ExecuteAsync(request, Method.Get);
        var result = JsonConvert.DeserializeObject<T>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<T>();
        return result;
    }


    public static async Task<T> GetAsync<T>(string url)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();

        var response = await client.ExecuteAsync(request, Method.Get);
        var result = JsonConvert.DeserializeObject<T>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<T>();
        return result;
    }

    public static T Get<T>(string url)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();
        // This synchronous variant blocks the calling thread for the whole request.
        var response = client.Execute(request, Method.Get);
        var result = JsonConvert.DeserializeObject<T>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<T>();
        return result;
    }

    public static async Task<Tuple<T, HttpStatusCode>> GetWithTupleAsync<T>(string url)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();

        var response = await client.ExecuteAsync(request, Method.Get);
        var result = JsonConvert.DeserializeObject<T>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<T>();
        return new Tuple<T, HttpStatusCode>(result, response.StatusCode);
    }

    public static async Task<Tuple<T, HttpStatusCode>> GetWithTupleAsync<T>(string url, KeyValuePair<string, string>[] queryParams)
    {
        using var client = new RestClient(url);
        var request = new RestRequest();
        foreach (var queryParam in queryParams)
            request.AddQueryParameter(queryParam.Key, queryParam.Value);

        var response = await client.ExecuteAsync(request, Method.Get);
        var result = JsonConvert.DeserializeObject<T>(response.Content ?? throw response.ErrorException);
        if (result == null)
            result = Activator.CreateInstance<T>();
        return new Tuple<T, HttpStatusCode>(result, response.StatusCode);
    }
}
