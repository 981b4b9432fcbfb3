/*
 * Builds and sends HTTP requests to the app's web API and to an external URL, and mostly hands
 * back the response as a string rather than throwing. APIEndPoints holds the relative paths that
 * callers pass as strMethod, which GetRequest and PostFiles join to Constants.baseURL. GetRequest
 * uses HttpWebRequest with a JSON, form-encoded or multipart content type. PostFiles sends a byte
 * array as multipart form data through HttpClient. PostRequestForGeoCodes fetches a JSON document
 * and pulls out one field. Failures also arrive as text (an exception message, "Timeout", a fixed
 * error object or an empty string), or as null from PostFiles, so callers must inspect the result.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using MeltaVo.Models;
using Android.Content;
using Android.App;

namespace MeltaVo.Services
{
    /// <summary>
    /// These are relative API paths that ServiceHelper prefixes with Constants.baseURL.
    /// InsertTripDetails is a static field rather than a const, so its value can be changed at run
    /// time.
    /// </summary>
    public class APIEndPoints
    {
        /// <summary>
        /// Values for GetRequest's method parameter, which is compared against these exact
        /// upper-case strings.
        /// </summary>
        public const string POST = "POST";
        public const string GET = "GET";
       

        public static string InsertTripDetails = "InsertTripDetails";
        public const string MemberTrips = "MemberTrips";
        public const string LocationServiceAndPushNotification = "SaveLocationServiceAndPushNotification";
        public const string UpateMemberFirstTimeLogin = "UpateFirstTimeLogin";
        public const string DriverTermAndConditionStatus = "TermAndConditionStatus";
        public const string GetPolyLineData = "GetPolyLineData";
        public const string CheckIsRatingOrNot = "CheckIsRatingOrNot";
        public const string ActivateMemberTrips = "ActivateMemberTrips";
        public const string GetTripStatus = "GetTripStatus";
        public const string OffLine = "OffLine";
        public const string InsertDriverTripsStatus = "InsertDriverTripsStatus";
        public const string ValidateNewPassword = "ValidateNewPassword";
        public const string ChangePassword = "ChangePassword";
        /// <summary>
        /// Some entries carry an extra path segment, such as user/, which ends up after the slash
        /// following the base URL.
        /// </summary>
        public const string userAuthentication = "user/Authentication";
        public const string GetVerificationCode = "GetVerificationCode";
        public const string MemberCompleteTrip = "MemberCompleteTrip";
        public const string VerifyCodeAndCreateMember = "user/VerifyCodeAndCreateMember";
        public const string CancelTrip = "CancelTrip";
        public const string GetCancellationReason = "GetCancellationReason";
        
        public const string TagNameForMember = "TagNameForMember";
        public const string TreatmentTypeForMember = "TreatmentTypeForMember";
        public const string CallCenterNumberDetails = "CallCenterNumberDetails";
        public const string PreviousLosDetails = "PreviousLosDetails";
        public const string ReservationOrderDetails = "ReservationOrderDetails";
        public const string LosDelay = "LosDelay";
        public const string DefaultAddress = "DefaultAddress";
        public const string LOSForMember = "LOSForMember";
        public const string MemberPrimaryContact = "MemberPrimaryContact";
         public const string UpdatePrimaryContact = "UpdatePrimaryContact";



    }

    public class ServiceHelper
    {
        /// <summary>
        /// Sends one request and returns the response body. strMethod is the API path,
        /// strSerializedData is either the POST body or, for GET, text appended to the URL, and
        /// each headerList entry is added as a request header.
        /// </summary>
        public async Task<string> GetRequest(string strSerializedData, string strMethod, bool isHeader, List<KeyValuePair<string, string>> headerList, string method = "POST", int contentTypeValue = 1)
        {
            string resultSet = "";

            try
            {
                string uri = "";
                if (method == "GET")
                {
                    // For GET, any data other than a single space is appended straight after the
                    // method name with no separator, so it must bring its own separator.
                    if (strSerializedData != " ")
                    {
                        uri = Constants.baseURL + "/" + strMethod + strSerializedData;
                    }
                    else
                    {
                        uri = Constants.baseURL + strMethod;
                    }
                }
                else
                {
                    uri = Constants.baseURL + "/" + strMethod;
                }
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);
                httpRequest.Method = method;

                if (headerList != null)
                {
                    foreach (var item in headerList)
                    {
                        httpRequest.Headers.Add(item.Key, item.Value);
                    }
                }
                // Content-type precedence: 0 gives multipart/form-data; otherwise isHeader picks
                // JSON over form encoding; and 3 then overrides to form encoding. Example:
                // isHeader true with the default 1 gives application/json, but with 3 gives
                // application/x-www-form-urlencoded.
                if (contentTypeValue == 0)
                {
                    httpRequest.ContentType = "multipart/form-data";
                }
                else if (isHeader)
                {
                    httpRequest.ContentType = "application/json";

                }
                else
                {
                    httpRequest.ContentType = "application/x-www-form-urlencoded";

                }

                if (contentTypeValue == 3)
                {
                   httpRequest.ContentType = "application/x-www-form-urlencoded";

                }

                if (method == "POST")
                {
                    // ASCII encoding yields one byte per character, so ContentLength equals the
                    // string length; characters outside ASCII are replaced by question marks.
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    byte[] data = encoding.GetBytes(strSerializedData);
                    httpRequest.ContentLength = data.Length;
                    // The body must be written and the stream closed before GetResponseAsync,
                    // which completes the request.
                    using (Stream stream = httpRequest.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Close();
                        stream.Dispose();
                    }
                }
                // A non-success HTTP status makes GetResponseAsync throw a WebException, which the
                // general catch below turns into its message string.
                using (WebResponse response = await httpRequest.GetResponseAsync())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        resultSet = reader.ReadToEnd();
                        reader.Dispose();
                    }
                }
                return resultSet;
            }
            catch (OperationCanceledException )
            {
                
                // Callers receive the literal word Timeout here and the exception's message below,
                // and neither can be told apart from a real body by type.
                resultSet = "Timeout";
                return resultSet;
            }
            catch (Exception ex)
            {
                return ex.Message;

            }
        }
        /// <summary>
        /// Uploads bytes as one multipart part named by file, and adds the headerList entries as
        /// content headers of the multipart body rather than as request headers. Returns the body
        /// text on success and null on any non-success status.
        /// </summary>
        public async Task<string> PostFiles(byte[] bytes, string file, string strMethod, List<KeyValuePair<string, string>> headerList, bool isHeader)
        {
            try
            {
                string readData = string.Empty;
                string resultResponseString = string.Empty;

                //Boundary for multipart/form-data
                string boundary = "---8d0f01e6b3b5dafaaadaad";
                // The URL is the base plus a slash plus the path, as in GetRequest's POST branch.
                // The boundary above is fixed text that MultipartFormDataContent places between
                // parts and in the Content-Type header.
                readData = Constants.baseURL +"/"+ strMethod;
                //Use HttpClient proper way to POST file on API or Contoller
                using (var fileContent = new ByteArrayContent(bytes))
                {
                    fileContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/octet-stream");
                    // The disposition gives only a file name and no form field name.
                    fileContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { FileName = file, };

                    //Use MultiPartFormContent
                    using (var multipartContent = new MultipartFormDataContent(boundary))
                    {
                        multipartContent.Add(fileContent);
                        // headerList must not be null: iterating null throws, and that exception
                        // is not among those caught below, so it reaches the caller.
                        foreach (var item in headerList)
                        {
                            multipartContent.Headers.Add(item.Key, item.Value);
                        }

                       
                       
                        // Create client
                        using (var httpClient = new System.Net.Http.HttpClient())
                        {
                            //Call with await
                            using (var response = await httpClient.PostAsync(readData, multipartContent))
                            {
                                if (response.IsSuccessStatusCode)
                                {
                                    var resultResponse = await response.Content.ReadAsStringAsync();
                                    resultResponseString = resultResponse;
                                    response.Dispose();
                                    //returns result
                                    return resultResponseString;
                                }
                                else
                                {
                                    return null;
                                }

                            }

                        }
                    }
                }
            }
            catch (System.Net.WebException we)
            {
                var httpWebResponse = we.Response;
                // A timeout, or a WebException that carries no response, yields the same fixed
                // error text; otherwise the server's error body is read and returned as is.
                if (we.Status == WebExceptionStatus.Timeout)
                {

                    return @"{error:""nullResponse"",error_description:""Operation time out, Please try again.""}";
                }

                    if (httpWebResponse == null)
                {

                    return @"{error:""nullResponse"",error_description:""Operation time out, Please try again.""}";
                }

                var httpResponse = (HttpWebResponse)httpWebResponse;
                using (var responseStream = httpWebResponse.GetResponseStream())
                {
                    using (var readingStream = new StreamReader(responseStream))
                    {

                        return await readingStream.ReadToEndAsync();
                    }
                }


            }
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
            {
                // Request failures and cancellations, including HttpClient timeouts, which surface
                // as OperationCanceledException, all give the same fixed error text.
                return @"{error:""nullResponse"",error_description:""Operation time out, Please try again.""}";
            }

        }

        /// <summary>
        /// Issues a GET to the full url given, parses the reply as a JSON object and returns its
        /// licencse value as a string. Any failure, including a missing key, returns the empty
        /// string.
        /// </summary>
        public async Task<string> PostRequestForGeoCodes(string url)
        {
            string licsene_value = "";
            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(new Uri(url)) as HttpWebRequest;
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "GET";
               
                using (WebResponse response = await httpWebRequest.GetResponseAsync())
                {
                    using (var readingStream = response.GetResponseStream())
                    {
                        string responseString = new StreamReader(readingStream).ReadToEnd();

                        JObject jsonOutput = JObject.Parse(responseString);
                        // A missing key makes the indexer return null, so ToObject throws and the
                        // catch below returns the empty initial value.
                        licsene_value = jsonOutput["licencse"].ToObject<string>();
                        return licsene_value;
                    }
                }



            }
            catch (Exception we)
            {
                Console.WriteLine(we.Message);
                return licsene_value;

            }
        }


    }


}
