/*
 * Sends HTTP requests to a REST service and turns the replies into objects, reporting the outcome
 * through IsSuccess and ErrorMessage instead of throwing. Each call cleans its URL with
 * CorectPathUrlChar, builds a fresh HttpClient, copies every caller-supplied header whose key and
 * value are both non-empty, then sends a JSON body, no body, or multipart form content. Only a 200
 * OK reply is read, and in the typed overloads it is deserialized with ClientJsonHelper; any other
 * status, or any exception, sets IsSuccess to false. IsSuccess and ErrorMessage are instance state
 * reset at the start of every call, so they must be read after awaiting a call and before the next
 * one on the same object.
 */
using Welledex.Cms.Share.Tools.Helper;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Welledex.Cms.Share.Tools.Poco
{
    /// <summary>
    /// Holds per-instance header settings, base addresses and the outcome of the last call; two
    /// calls running at once on one instance overwrite each other's IsSuccess and ErrorMessage.
    /// </summary>
    public class ApiServerBase
    {


        /// <summary>
        /// Headers kept between calls, keyed by exact, case-sensitive name. The Call methods never
        /// read this dictionary themselves; they send only the Headers argument they are given.
        /// </summary>
        internal Dictionary<string, string> BaseHeaders = new Dictionary<string, string>();
        /// <summary>
        /// Starts true, so an instance that has made no call yet reports success.
        /// </summary>
        public bool IsSuccess { get; set; } = true;
        /// <summary>
        /// Stored through the ModuleCotrolerUrl setter; the getter adds the trailing slash later,
        /// on read.
        /// </summary>
        public ApiServerBase(string moduleCotrolerUrl)
        {
            this.ModuleCotrolerUrl = moduleCotrolerUrl;
        }

        public void handleError(Exception e)
        {

        }

        /// <summary>
        /// Replaces the Authorization and DeviceToken entries in BaseHeaders. A null or empty
        /// argument leaves the existing entry untouched, so this method cannot clear a token. The
        /// token is stored exactly as given, so any scheme prefix must already be part of it.
        /// </summary>
        public void SetAuthorizationToken(string Token , string deviceToken="")
        {
            if (!string.IsNullOrEmpty(Token))
            {
                // Removing first avoids the ArgumentException that Dictionary.Add throws on a
                // duplicate key.
                if (BaseHeaders.Any(x => x.Key == "Authorization"))
                    BaseHeaders.Remove("Authorization");

                BaseHeaders.Add("Authorization", Token);
            }

            if(!string.IsNullOrEmpty (deviceToken))
            {
                if (BaseHeaders.Any(x => x.Key == "DeviceToken"))
                    BaseHeaders.Remove("DeviceToken");
                BaseHeaders.Add("DeviceToken", deviceToken);
            }
          
        }



        /// <summary>
        /// Upserts one header. Passing an empty value removes the key without adding it back.
        /// Example: SetBaseHeaders("X-Lang", "fa") followed by SetBaseHeaders("X-Lang") leaves no
        /// X-Lang entry.
        /// </summary>
        public void SetBaseHeaders(string key , string value="")
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (BaseHeaders.Any(x => x.Key == key))
                    BaseHeaders.Remove(key);

                if (!string.IsNullOrEmpty(value)) 
                BaseHeaders.Add(key, value);
            }
            
        }


        private string private_baseUrl { get; set; }
        private string private_baseUploadUrl { get; set; }

        public string baseUrl
        {
            get
            {
                if (string.IsNullOrEmpty(private_baseUrl))
                    private_baseUrl = "https://service.example/api/v1/";

                // LastIndexOf plus one equals Length only when the last character is a slash.
                if ((private_baseUrl.LastIndexOf("/") + 1) != private_baseUrl.Length)
                    private_baseUrl = private_baseUrl + "/";

                return private_baseUrl;
            }
            set
            {
                private_baseUrl = value;
            }
        }

        /// <summary>
        /// Same defaulting and trailing-slash rule as baseUrl, applied to the upload address.
        /// </summary>
        public string baseUploadUrl
        {
            get
            {
                if (string.IsNullOrEmpty(private_baseUploadUrl))
                    private_baseUploadUrl = "https://upload.example/api/v1/";

                if ((private_baseUploadUrl.LastIndexOf("/") + 1) != private_baseUploadUrl.Length)
                    private_baseUploadUrl = private_baseUploadUrl + "/";

                return private_baseUploadUrl;
            }
            set
            {
                private_baseUploadUrl = value;
            }
        }

        private string private_ModuleCotrolerUrl { get; set; }

        /// <summary>
        /// A null or empty value reads back as "". LastIndexOf returns -1, and -1 + 1 = 0 matches
        /// Length 0, so no slash is added. A non-empty value such as "news" reads back as "news/".
        /// </summary>
        public string ModuleCotrolerUrl
        {
            get
            {
                if (string.IsNullOrEmpty(private_ModuleCotrolerUrl))
                    private_ModuleCotrolerUrl = "";

                if ((private_ModuleCotrolerUrl.LastIndexOf("/") + 1) != private_ModuleCotrolerUrl.Length)
                    private_ModuleCotrolerUrl = private_ModuleCotrolerUrl + "/";

                return private_ModuleCotrolerUrl;


            }
            set
            {
                private_ModuleCotrolerUrl = value;
            }
        }


        /// <summary>
        /// Serializes model to JSON, or sends an empty body when model is null, POSTs it, and
        /// deserializes a 200 OK reply into TOutput. On failure the result is a new default TOutput
        /// rather than null, so callers must check IsSuccess to tell a failure from an empty reply.
        /// </summary>
        public async Task<TOutput> CallApiPostAsync<TInput, TOutput>(string urlStr , TInput model, Dictionary<string , string> Headers)
            where TInput : class
            where TOutput:class ,new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            try
            {
                // A null or empty urlStr becomes "", and the Uri constructor rejects both that and
                // a relative address. The exception is thrown inside the try, so it ends up as
                // ErrorMessage.
                Uri url = new Uri(CorectPathUrlChar (urlStr));
                using (HttpClient client = new HttpClient())
                {
                    // Entries with an empty key or value are skipped without notice. A header name
                    // that HttpClient refuses as a request header throws, and that exception is
                    // caught below.
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    string contentJson = "";
                    if (model != null)
                        contentJson = ClientJsonHelper.JsonHelperSerializeObject(model);

                    using (var content = new StringContent(contentJson, Encoding.UTF8, "application/json"))
                    {
                        using (var result = await client.PostAsync(url, content))
                        {
                            // Only status 200 counts as success. A 201 or 204 reply is recorded as
                            // a failure, with text such as "StatusCode: Created".
                            if (result.StatusCode == HttpStatusCode.OK)
                            {
                                string resultContent = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
                                retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);
                                return retOut;
                            }

                            this.IsSuccess = false;
                            this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                        }
                    }
                }

            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;
        }

        /// <summary>
        /// Sends the same request as the typed POST but returns the raw reply body, or "" on
        /// failure. An empty 200 reply and a failure both return "", so only IsSuccess tells them
        /// apart.
        /// </summary>
        public async Task<string> CallApiPostAsync<TInput>(string urlStr, TInput model, Dictionary<string, string> Headers)
            where TInput : class
        {
            this.IsSuccess = true;
            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (HttpClient client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    string contentJson = "";
                    if (model != null)
                        contentJson = ClientJsonHelper.JsonHelperSerializeObject(model);

                    using (var content = new StringContent(contentJson, Encoding.UTF8, "application/json"))
                    {
                        using (var result = await client.PostAsync(url, content))
                        {
                            if (result.StatusCode == HttpStatusCode.OK)
                            {
                                return await result.Content.ReadAsStringAsync();
                            }

                            this.IsSuccess = false;
                            this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                        }
                    }
                }

            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
          return "";
        }



        public string ErrorMessage { get; set; }

        /// <summary>
        /// PUT counterpart of the typed POST. The model goes to the serializer without a null
        /// check, and the reply and its body are waited on with .Result rather than awaited.
        /// </summary>
        public async Task<TOutput> CallApiPutAsync<TInput, TOutput>(string urlStr, TInput model, Dictionary<string, string> Headers)
      where TInput : class
      where TOutput : class, new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (HttpClient client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }


                    }


                    string contentJson = ClientJsonHelper.JsonHelperSerializeObject(model);
                    using (var content = new StringContent(contentJson, Encoding.UTF8, "application/json"))
                    {
                        using (var result = client.PutAsync(url, content).Result)
                        {
                            if (result.StatusCode == HttpStatusCode.OK)
                            {
                                string resultContent = result.Content.ReadAsStringAsync().Result;
                                retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);
                                return retOut;
                            }

                            this.IsSuccess = false;
                            this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;


        }

        /// <summary>
        /// GETs urlStr and deserializes a 200 OK body into TOutput. The request and the body read
        /// block on .Result, and the method contains no await, so it runs to completion before
        /// returning an already finished task.
        /// </summary>
        public async Task<TOutput> CallApiGetAsync<TOutput>(string urlStr, Dictionary<string, string> Headers)
      where TOutput : class, new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (var client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    using (var result = client.GetAsync(url).Result)
                    {
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            string resultContent = result.Content.ReadAsStringAsync().Result;
                            retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);
                            return retOut;
                        }

                        this.IsSuccess = false;
                        this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                    }
                }
            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;
        }


        /// <summary>
        /// Untyped GET that returns the raw reply body, or "" on any failure. IsSuccess must be
        /// checked to tell an empty body from an error.
        /// </summary>
        public async Task<string> CallApiGetAsync(string urlStr, Dictionary<string, string> Headers)
            
        {
            this.IsSuccess = true;
            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (var client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    using (var result = client.GetAsync(url).Result)
                    {
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                           return result.Content.ReadAsStringAsync().Result;
                        }

                        this.IsSuccess = false;
                        this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                    }
                }
            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return "";
        }




        /// <summary>
        /// Internal, so it can be called only from code in the same assembly. It sends a DELETE
        /// without a body and reads the reply the same way as the typed GET.
        /// </summary>
        internal async Task<TOutput> CallApiDeleteAsync<TOutput>(string urlStr, Dictionary<string, string> Headers)
         where TOutput : class, new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (var client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    using (var result = client.DeleteAsync(url).Result)
                    {
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            string resultContent = result.Content.ReadAsStringAsync().Result;
                            retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);
                            return retOut;
                        }

                        this.IsSuccess = false;
                        this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                    }
                }
            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;
        }






        /// <summary>
        /// Uploads one file as multipart form data. Files smaller than fileNormalSizeMB mebibytes
        /// go in a single request; larger ones go in numbered chunks of fileChunkSizeMB mebibytes.
        /// A missing path or a file that does not exist is reported through IsSuccess and
        /// ErrorMessage before any request is made.
        /// </summary>
        public async Task<TOutput> CallApiUploadFileAsync<TOutput>(string urlStr , string uploadFilePath, Dictionary<string, string> Headers , int fileNormalSizeMB=1 , int fileChunkSizeMB=1)
        where TOutput : class, new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            if (string.IsNullOrEmpty(uploadFilePath))
            {
                IsSuccess = false;
                this.ErrorMessage = "UploadFilePath is Null";
                return retOut;
            }
            // Backslashes become forward slashes before FileInfo resolves the path. Example:
            // "C:\files\a.pdf" becomes "C:/files/a.pdf".
            uploadFilePath = CorectPathDirectoryChar(uploadFilePath);

            System.IO.FileInfo uploadFileInfo = new System.IO.FileInfo(uploadFilePath);
            if (!uploadFileInfo.Exists)
            {
                IsSuccess = false;
                this.ErrorMessage = "UploadFilePath Not Exists ";
                return retOut;
            }

            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (var client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }

                    }


                    // 1048576 bytes is one MiB. With the defaults, a 600 KB file goes in one
                    // request and a file of 1 MiB or more is chunked.
                    if (uploadFileInfo.Length < 1048576 * fileNormalSizeMB)
                    {
                        using (System.IO.FileStream  stream = new System.IO.FileStream(uploadFileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            var multiForm = new MultipartFormDataContent();
                            var contentFile = new StreamContent(stream);
                            // The file part itself is labelled multipart/form-data. The server
                            // receives it under the form field "file" with the file's original
                            // name.
                            contentFile.Headers.Add("Content-Type", "multipart/form-data");
                            multiForm.Add(contentFile, "file", uploadFileInfo.Name);


                            using (var result = await client.PostAsync(url, multiForm))
                            {
                                if (result.StatusCode == HttpStatusCode.OK)
                                {
                                    string resultContent = result.Content.ReadAsStringAsync().Result;
                                    retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);

                                    contentFile.Dispose();
                                    multiForm.Dispose();
                                    return retOut;
                                }

                                this.IsSuccess = false;
                                this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                            }

                            contentFile.Dispose();
                            multiForm.Dispose();
                        }
                    }
                    else
                    {
                        using (System.IO.FileStream stream = new System.IO.FileStream(uploadFileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            // One identifier is shared by every chunk of this upload so the server
                            // can group the chunks. Each call creates a new identifier.
                            string Identifier = Guid.NewGuid().ToString();
                            var bufferSize = 1048576 * fileChunkSizeMB;
                            // Example: a 2,621,440-byte file with 1 MiB chunks gives ceil(2.5) =
                            // 3. The chunks are sent as ChunkNumber 1, 2 and 3, sized 1 MiB, 1 MiB
                            // and 512 KiB.
                            int TotalChunks = (int)Math.Ceiling((double)stream.Length / (double)bufferSize) ;
                            int chunkNUmber = 0;
                            // One buffer is reused for every chunk. Each MemoryStream below wraps
                            // it in place, so a chunk must be fully sent by the awaited PostAsync
                            // before the next Read overwrites it.
                            Byte[] buffer = new byte[bufferSize];
                            int bytesRead = stream.Read(buffer, 0, bufferSize);
                            // Ends at end of file or after the first non-200 reply. A thrown
                            // exception also leaves the loop, through the catch below.
                            while (bytesRead > 0 && this.IsSuccess)
                            {
                                chunkNUmber++;
                                System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, bytesRead);
                                var multiForm = new MultipartFormDataContent();
                                var contentFile = new StreamContent(ms);
                                contentFile.Headers.Add("Content-Type", "multipart/form-data");
                                multiForm.Add(contentFile, "file", uploadFileInfo.Name);

                                // Chunk metadata travels as plain-text form fields alongside the
                                // file part. ChunkNumber counts from 1.
                                multiForm.Add(new StringContent(uploadFileInfo.Name), "FileName");
                                multiForm.Add(new StringContent(chunkNUmber.ToString()), "ChunkNumber");
                                multiForm.Add(new StringContent(TotalChunks.ToString()), "TotalChunks");
                                multiForm.Add(new StringContent(Identifier.ToString()), "Identifier");

                                using (var result = await client.PostAsync(url, multiForm))
                                {
                                    if (result.StatusCode == HttpStatusCode.OK)
                                    {
                                        string resultContent = result.Content.ReadAsStringAsync().Result;
                                        // retOut is overwritten by each successful chunk, so the
                                        // value returned is the reply to the last chunk sent.
                                        retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);



                                        contentFile.Dispose();
                                        multiForm.Dispose();
                                    }
                                    else
                                    {
                                        this.IsSuccess = false;
                                        this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();
                                    }

                                }

                                contentFile.Dispose();
                                multiForm.Dispose();

                                bytesRead = stream.Read(buffer, 0, bufferSize);
                            }
                        }
                    }
                   
                }

            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;
        }

        /// <summary>
        /// Sends the file in a single request, whatever its size, with each public property of
        /// model added as a text form field next to the file.
        /// </summary>
        public async Task<TOutput> CallApiUploadFileAsync<TInput, TOutput>(string urlStr, string uploadFilePath, TInput model, Dictionary<string, string> Headers)
             where TInput : class
           where TOutput : class, new()
        {
            TOutput retOut = new TOutput();
            this.IsSuccess = true;
            if (string.IsNullOrEmpty(uploadFilePath))
            {
                IsSuccess = false;
                this.ErrorMessage = "UploadFilePath is Null";
                return retOut;
            }
            uploadFilePath = CorectPathDirectoryChar(uploadFilePath);

            System.IO.FileInfo uploadFileInfo = new System.IO.FileInfo(uploadFilePath);
            if (!uploadFileInfo.Exists)
            {
                IsSuccess = false;
                this.ErrorMessage = "UploadFilePath Not Exists ";
                return retOut;
            }

            try
            {
                Uri url = new Uri(CorectPathUrlChar(urlStr));
                using (var client = new HttpClient())
                {
                    if (Headers != null && Headers.Count > 0)
                    {
                        foreach (var item in Headers)
                        {
                            if (!string.IsNullOrEmpty(item.Key) &&
                                !string.IsNullOrEmpty(item.Value))
                                client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    using (System.IO.FileStream stream = new System.IO.FileStream(uploadFileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        var multiForm = new MultipartFormDataContent();
                        var contentFile = new StreamContent(stream);
                        contentFile.Headers.Add("Content-Type", "multipart/form-data");
                        multiForm.Add(contentFile, "file", uploadFileInfo.Name);

                        if (model != null)
                        {
                            // Property names become field names and their ToString text becomes
                            // the values; null properties are sent as empty strings.
                            Dictionary<string, string> parameters = this.GetValues(model);
                            foreach (var item in parameters)
                            {
                                multiForm.Add(new StringContent(item.Value), item.Key);
                            }
                        }


                        using (var result = await client.PostAsync(url, multiForm))
                        {
                            if (result.StatusCode == HttpStatusCode.OK)
                            {
                                string resultContent = result.Content.ReadAsStringAsync().Result;
                                retOut = ClientJsonHelper.JsonHelperDeserializeObject<TOutput>(resultContent);

                                contentFile.Dispose();
                                multiForm.Dispose();
                                return retOut;
                            }

                            this.IsSuccess = false;
                            this.ErrorMessage = "StatusCode: " + result.StatusCode.ToString();

                        }

                        contentFile.Dispose();
                        multiForm.Dispose();
                    }
                }

            }
            catch (Exception e)
            {
                this.IsSuccess = false;
                this.ErrorMessage = e.Message;
            }
            return retOut;
        }

        /// <summary>
        /// Reads the public properties of the object's runtime type, so properties added by a type
        /// derived from TInput are included. Example: new { Title = "a", Size = 3 } gives {Title:
        /// "a", Size: "3"}.
        /// </summary>
        private Dictionary<string, string> GetValues(object obj)
        {
            return obj
                .GetType()
                .GetProperties()
                .ToDictionary(
                    p => p.Name,
                    p => p.GetValue(obj)?.ToString() ?? "");
        }





        /// <summary>
        /// Turns every backslash into a slash and collapses any run of slashes to one; null or
        /// empty input gives "". Each while loop repeats Replace until no pair remains, so runs of
        /// three or more also collapse. Example: "dir\\sub///f.txt" becomes "dir/sub/f.txt".
        /// </summary>
        public static string CorectPathDirectoryChar(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            else
            {
                while (path.IndexOf("\\") >= 0)
                    path = path.Replace("\\", "/");

                while (path.IndexOf("//") >= 0)
                    path = path.Replace("//", "/");

                return path;
            }
        }
        public static string CorectPathUrlChar(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            else
            {
                if (path.ToLower().IndexOf("://") > 0)
                    path = path.Replace("://", ":::::");
                while (path.IndexOf("\\") >= 0)
                    path = path.Replace("\\", "/");

                while (path.IndexOf("//") >= 0)
                    path = path.Replace("//", "/");

                while (path.IndexOf("&&") >= 0)
                    path = path.Replace("&&", "&");

                while (path.IndexOf("??") >= 0)
                    path = path.Replace("??", "?");

                while (path.IndexOf("?&") >= 0)
                    path = path.Replace("?&", "?");

                while (path.IndexOf("&?") >= 0)
                    path = path.Replace("&?", "?");


                path = path.Replace(":::::", "://");

                return path;
            }

           

        }
    }
}
