/*
 * Wraps the personal-details, e-mail, password and document endpoints of the remote Gpm service.
 * Most calls build a request from values read from the settings repository, such as the stored
 * user's person id, the auth token and the language code, and then await a Refit proxy. A new
 * document is not sent directly: PostGpmDocument serializes it, puts it in the Upload helper's
 * document queue, starts background uploading and then broadcasts a refresh message.
 * UploadDataGpmDocuments posts a given JSON body through the shared HttpClient and reports the
 * outcome only through the three callback properties.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Gpm;
using Newtonsoft.Json;
using Refit;

namespace GalroVex.Mobile.App.Services
{
    public class GpmService : IGpmService
    {
        private readonly IHttpClientService _httpClientService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IGpmRemote _gpmRemote;

        /// <summary>
        /// These three callbacks are the only way UploadDataGpmDocuments reports its outcome; each
        /// is invoked with ?., so leaving one unassigned drops that outcome without any error.
        /// </summary>
        public Action<object, EventArgsDocumentUpload> ProgressChagedGpmDocuments { get; set; }
        public Action<object, EventArgsDocumentUpload, Exception> UploadFailedGpmDocuments { get; set; }
        public Action<object, EventArgsDocumentUpload> UploadSuccededGpmDocuments { get; set; }

        public GpmService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
        {
            _httpClientService = httpClientService;
            _settingsRepository = settingsRepository;
            // The proxy reuses the injected HttpClient and RefitSettings, so relative endpoint
            // paths resolve against that client's base address and bodies use its serializer
            // settings.
            _gpmRemote = RestService
                .For<IGpmRemote>(_httpClientService.HttpClient, _httpClientService.RefitSettings);
        }

        public async Task<GpmUserDocumentsResponse> GetGpmUserDocuments()
        {
            // The user returned here is dereferenced without a null check, so a stored user must
            // exist before this call.
            var user = await _settingsRepository.GetUser();
            GpmUserDocumentsGetRequest gpmUserDocumentsGetRequest = new GpmUserDocumentsGetRequest()
            {
                PersonId = user.GpmPersonGuid,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };
            return await _gpmRemote.GetGpmUserDocuments(gpmUserDocumentsGetRequest);
        }

        public async Task PostGpmDocument(GpmUserDocumentsPostRequest gpmUserDocumentsPostRequest)
        {
            var user = await _settingsRepository.GetUser();

            // A new request is built instead of changing the argument: name, document flag and
            // file come from the caller, while the person reference, token and language are filled
            // in here from settings.
            var gpmUserDocumentsPostRequestGpmDocument = new GpmUserDocumentsPostRequest()
            {
                DokumentName = gpmUserDocumentsPostRequest.DokumentName,
                PersonReference = user.GpmPersonGuid,
                NewDocument = gpmUserDocumentsPostRequest.NewDocument,
                DokumentFile = gpmUserDocumentsPostRequest.DokumentFile,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };
            string json = JsonConvert.SerializeObject(gpmUserDocumentsPostRequestGpmDocument);
            // The request is only queued here as an IDdocuments entry; the network send happens
            // later, through the queue.
            await Upload.InsertIntoDocumentsQueue(DocumentUploadType.IDdocuments, json, null, null);

            // The refresh message below is sent only after this awaited call returns without
            // throwing.
            await Upload.UploadInBackground();
            // Recipients registered for this message type on the default messenger get it, so they
            // can reload the document list.
            WeakReferenceMessenger.Default.Send(new OnUploadSuccededGpmDocumentsRefreshItem("OnUploadSuccededGpmDocumentsRefresh"));
        }

        public async Task<GpmUserDetailsResponse> GetGpmUserDetails()
        {
            var user = await _settingsRepository.GetUser();
            GpmUserDetailsGetRequest gpmUserDetailsGetRequest = new GpmUserDetailsGetRequest()
            {
                PersonId = user.GpmPersonGuid,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };

            return await _gpmRemote.GetGpmUserDetails(gpmUserDetailsGetRequest);
        }

        public async Task PutGpmUserDetails(GpmPersonPut person)
        {
            var user = await _settingsRepository.GetUser();
            GpmUserDetailsPutRequest gpmUserDetailsPutRequest = new GpmUserDetailsPutRequest()
            {
                Person = person,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };

            await _gpmRemote.PutGpmUserDetails(gpmUserDetailsPutRequest);
        }

        public async Task ChangeEmail(string password, string newEmail)
        {
            GpmChangeEmailRequest gpmChangeEmailRequest = new GpmChangeEmailRequest()
            {
                Password = password,
                NewEmail = newEmail,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };

            await _gpmRemote.ChangeEmail(gpmChangeEmailRequest);
        }

        public async Task ChangeEmailResend()
        {
            var auth = new AuthRequest()
            {
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode(),
            };

            await _gpmRemote.ChangeEmailResend(auth);
        }

        public async Task<GpmChangeEmailGetNewEmailResponse> ChangeEmailGetNewEmail()
        {
            var auth = new AuthRequest()
            {
                AuthToken =  await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode()
            };

            return await _gpmRemote.ChangeEmailGetNewEmail(auth);
        }

        /// <summary>
        /// Unlike the other requests in this class, this one carries only the hash and the
        /// language, with no auth token.
        /// </summary>
        public async Task<GpmChangeEmailSuccessResponse> ChangeEmailSuccess(string hash)
        {
            GpmChangeEmailSuccessRequest gpmChangeEmailSuccessRequest = new GpmChangeEmailSuccessRequest()
            {
                Hash = hash,
                Language = await _settingsRepository.GetLanguageCode()
            };

            return await _gpmRemote.ChangeEmailSuccess(gpmChangeEmailSuccessRequest);
        }

        public async Task ChangePassword(string password, string newPassword)
        {
            GpmChangePasswordRequest gpmChangePasswordRequest = new GpmChangePasswordRequest()
            {
                Password = password,
                NewPassword = newPassword,
                AuthToken = await _settingsRepository.GetAuthToken(),
                Language = await _settingsRepository.GetLanguageCode()
            };

            await _gpmRemote.ChangePassword(gpmChangePasswordRequest);
        }

        /// <summary>
        /// Turns the HTTP result into a callback instead of a return value or exception: a success
        /// status code raises UploadSuccededGpmDocuments, while any other status or any thrown
        /// exception raises UploadFailedGpmDocuments, and both failure paths pass null as the
        /// exception argument.
        /// </summary>
        public async Task UploadDataGpmDocuments(string json, string url, DocumentUpload documentUpload)
        {

            var client = _httpClientService.HttpClient;


            // The stream is disposed only when this block exits, which is after PostAsync has
            // completed.
            using (var stream = GenerateStreamFromString(json))
            {
                // 4096 is the buffer size StreamContent uses while copying the stream into the
                // request body.
                var content = new StreamContent(stream, 4096);
                content.Headers.Add("Content-Type", "Application/JSON");

                try
                {
                    var response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        UploadSuccededGpmDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload));
                    }
                    else
                    {
                        UploadFailedGpmDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload), null);
                    }
                }
                catch (Exception ex)
                {
                    
                    Console.WriteLine("Error: " + ex.Message);
                    UploadFailedGpmDocuments?.Invoke(this, new EventArgsDocumentUpload(documentUpload), null);
                }
            }
        }

        /// <summary>
        /// Writes s into a MemoryStream with StreamWriter's default UTF-8 encoding. The writer is
        /// left undisposed because disposing it would also close the stream.
        /// </summary>
        private static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinding is required; otherwise the stream position stays at the end and the
            // content would be empty.
            stream.Position = 0;
            return stream;
        }
    }
}
