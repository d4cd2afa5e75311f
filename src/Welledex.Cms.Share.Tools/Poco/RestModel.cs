/*
 * Plain data shapes for describing a REST call and its outcome. RestRequest names the method,
 * address parts, parameters, headers and an optional file; RestResponse carries status, message,
 * raw body and error code; RestResponse<T> adds a typed payload.
 */
using RestSharp;
using System.Collections.Generic;

namespace Welledex.Cms.Share.Tools.Poco
{
    public class RestResponse
    {
        public bool Status { get; set; }

        public string Message { get; set; }

        public string Response { get; set; }

        public string ErrorCode { get; set; }

    }


    public class RestResponse<T>:RestResponse
        where T : class
    {
        public T Data { get; set; }

    }

    public class RestRequest
    {
        public string Method { get; set; }

        public string BaseUrl { get; set; }

        public string Endpoint { get; set; }

        public List<RestParameter> Parameters { get; set; }

        public List<RestParameter> Headers { get; set; }

        public string AttachFilePath { get; set; }

        public string AttachFileName { get; set; }
    }

    public class RestParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }
     
   
        /// <summary>
        /// Unless set, a parameter is typed as RestSharp's HttpHeader.
        /// </summary>
        public ParameterType TypeValue { get; set; } = ParameterType.HttpHeader;
    }

}
