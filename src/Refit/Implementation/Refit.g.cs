#nullable enable annotations
#pragma warning disable

using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Refit;

namespace Refit.Implementation {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.DebuggerNonUserCode]
    [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal static class Generated
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All, typeof(global::Refit.Implementation.Generated))]
        public static void Initialize()
        {
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAppStoreRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIAppStoreRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIAuthenticationRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIContactsRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICountriesRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesICountriesRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICustomerOrderRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesICustomerOrderRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IFeedbackRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIFeedbackRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IPelraraFleetRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIPelraraFleetRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIGpmRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpsPushRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIGpsPushRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IHelpSupportRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIHelpSupportRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IRalraliaPoisRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIRalraliaPoisRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILanguageRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesILanguageRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILasiAdminRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesILasiAdminRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadingTimesRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesILoadingTimesRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadsOverviewRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesILoadsOverviewRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadTermsRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesILoadTermsRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IMaintenanceRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIMaintenanceRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesITermsOfUseRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITrailerdokumenteRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesITrailerdokumenteRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesISeltarelRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportPlanRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesITransportPlanRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesITransportsOverviewRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITruckingOverviewRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesITruckingOverviewRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IUserRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIUserRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTbsRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIZalnorioTbsRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTrsRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIZalnorioTrsRemote(client, requestBuilder));
            global::Refit.RestService.RegisterGeneratedFactory<global::GalroVex.Mobile.App.Interfaces.RemoteServices.IVideosRemote>((client, requestBuilder) => new ZalbeTroAppInterfacesRemoteServicesIVideosRemote(client, requestBuilder));
        }

        #nullable disable

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIAppStoreRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAppStoreRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIAppStoreRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.AppStoreResponse> GetZalnorioAppShare(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetZalnorioAppShare", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.AppStoreResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.AppStoreResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAppStoreRemote.GetZalnorioAppShare(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetZalnorioAppShare", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.AppStoreResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIAuthenticationRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIAuthenticationRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.LoginRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse> Login(global::GalroVex.Shared.Models.Authentication.LoginRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse> Logout(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Logout", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.UsersRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User[]> FindUsers(global::GalroVex.Shared.Models.Authentication.UsersRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("FindUsers", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.SupportRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Nullable<bool>> SupportTool(global::GalroVex.Shared.Models.Authentication.SupportRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SupportTool", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<bool>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.Guest.GuestLoginRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Transports.Guest.GuestLoginResponse> GuestLogin(global::GalroVex.Shared.Transports.Guest.GuestLoginRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GuestLogin", ______typeParameters3);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Transports.Guest.GuestLoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.LoginRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote.Login(global::GalroVex.Shared.Models.Authentication.LoginRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote.Logout(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Logout", ______typeParameters5);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.LoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.UsersRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote.FindUsers(global::GalroVex.Shared.Models.Authentication.UsersRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("FindUsers", ______typeParameters6);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Authentication.SupportRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Nullable<bool>> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote.SupportTool(global::GalroVex.Shared.Models.Authentication.SupportRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SupportTool", ______typeParameters7);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<bool>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.Guest.GuestLoginRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Transports.Guest.GuestLoginResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IAuthenticationRemote.GuestLogin(global::GalroVex.Shared.Transports.Guest.GuestLoginRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GuestLogin", ______typeParameters8);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Transports.Guest.GuestLoginResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIContactsRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIContactsRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.ContactRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.RelationContacts[]> GetRelationContacts(global::GalroVex.Shared.Models.Contact.ContactRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetRelationContacts", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.RelationContacts[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.UserRelationContacts[]> GetUserRelationContacts(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetUserRelationContacts", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.UserRelationContacts[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.ContactRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Nullable<long>> SetUserRelationContacts(global::GalroVex.Shared.Models.Contact.ContactRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetUserRelationContacts", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<long>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.RelationContactsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task DeleteUserRelationContacts(global::GalroVex.Shared.Models.Contact.RelationContactsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("DeleteUserRelationContacts", ______typeParameters2);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.ContactRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.RelationContacts[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote.GetRelationContacts(global::GalroVex.Shared.Models.Contact.ContactRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetRelationContacts", ______typeParameters3);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.RelationContacts[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.UserRelationContacts[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote.GetUserRelationContacts(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetUserRelationContacts", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Contact.UserRelationContacts[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.ContactRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Nullable<long>> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote.SetUserRelationContacts(global::GalroVex.Shared.Models.Contact.ContactRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetUserRelationContacts", ______typeParameters5);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<long>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Contact.RelationContactsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IContactsRemote.DeleteUserRelationContacts(global::GalroVex.Shared.Models.Contact.RelationContactsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("DeleteUserRelationContacts", ______typeParameters6);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesICountriesRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICountriesRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesICountriesRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Data.Country[]> GetCountries(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetCountries", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Data.Country[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Data.Country[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICountriesRemote.GetCountries(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetCountries", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Data.Country[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesICustomerOrderRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICustomerOrderRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesICustomerOrderRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoResponse> GetCustomerOrder(global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetCustomerOrder", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ICustomerOrderRemote.GetCustomerOrder(global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetCustomerOrder", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.CustomerOrder.CustomerOrderDtoResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIFeedbackRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IFeedbackRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIFeedbackRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Form.FeedbackRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SendFeedback(global::GalroVex.Shared.Models.Form.FeedbackRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendFeedback", ______typeParameters);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Form.FeedbackRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IFeedbackRemote.SendFeedback(global::GalroVex.Shared.Models.Form.FeedbackRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendFeedback", ______typeParameters0);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIPelraraFleetRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IPelraraFleetRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIPelraraFleetRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.PelraraFleet.CheckInternalEquipmentRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<bool> CheckInternalEquipmentByLicensePlate(global::GalroVex.Shared.Transports.PelraraFleet.CheckInternalEquipmentRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CheckInternalEquipmentByLicensePlate", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<bool>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.PelraraFleet.CheckInternalEquipmentRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<bool> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IPelraraFleetRemote.CheckInternalEquipmentByLicensePlate(global::GalroVex.Shared.Transports.PelraraFleet.CheckInternalEquipmentRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CheckInternalEquipmentByLicensePlate", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<bool>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIGpmRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIGpmRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsGetRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsResponse> GetGpmUserDocuments(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsGetRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGpmUserDocuments", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsPostRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task PostGpmDocument(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsPostRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PostGpmDocument", ______typeParameters0);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsGetRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDetailsResponse> GetGpmUserDetails(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsGetRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGpmUserDetails", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDetailsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsPutRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task PutGpmUserDetails(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsPutRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PutGpmUserDetails", ______typeParameters2);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangePasswordRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task ChangePassword(global::GalroVex.Shared.Models.Gpm.GpmChangePasswordRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangePassword", ______typeParameters3);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task ChangeEmail(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmail", ______typeParameters4);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task ChangeEmailResend(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailResend", ______typeParameters5);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailGetNewEmailResponse> ChangeEmailGetNewEmail(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailGetNewEmail", ______typeParameters6);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailGetNewEmailResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessResponse> ChangeEmailSuccess(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailSuccess", ______typeParameters7);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsGetRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.GetGpmUserDocuments(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsGetRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGpmUserDocuments", ______typeParameters8);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsPostRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.PostGpmDocument(global::GalroVex.Shared.Models.Gpm.GpmUserDocumentsPostRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PostGpmDocument", ______typeParameters9);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsGetRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDetailsResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.GetGpmUserDetails(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsGetRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGpmUserDetails", ______typeParameters10);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmUserDetailsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters11 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsPutRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.PutGpmUserDetails(global::GalroVex.Shared.Models.Gpm.GpmUserDetailsPutRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PutGpmUserDetails", ______typeParameters11);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters12 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangePasswordRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.ChangePassword(global::GalroVex.Shared.Models.Gpm.GpmChangePasswordRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangePassword", ______typeParameters12);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters13 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.ChangeEmail(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmail", ______typeParameters13);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters14 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.ChangeEmailResend(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailResend", ______typeParameters14);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters15 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailGetNewEmailResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.ChangeEmailGetNewEmail(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailGetNewEmail", ______typeParameters15);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailGetNewEmailResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters16 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpmRemote.ChangeEmailSuccess(global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("ChangeEmailSuccess", ______typeParameters16);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Gpm.GpmChangeEmailSuccessResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIGpsPushRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpsPushRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIGpsPushRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gps.GpsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<bool> PushGpsPosition(global::GalroVex.Shared.Models.Gps.GpsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PushGpsPosition", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<bool>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Nullable<bool>> GetGuestSendTelematicsStatus(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGuestSendTelematicsStatus", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<bool>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Gps.GpsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<bool> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpsPushRemote.PushGpsPosition(global::GalroVex.Shared.Models.Gps.GpsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PushGpsPosition", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<bool>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Nullable<bool>> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IGpsPushRemote.GetGuestSendTelematicsStatus(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGuestSendTelematicsStatus", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Nullable<bool>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIHelpSupportRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IHelpSupportRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIHelpSupportRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.HelpSupport.HelpSupportRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SubmitHelpSupportRequest(global::GalroVex.Shared.Models.HelpSupport.HelpSupportRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SubmitHelpSupportRequest", ______typeParameters);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.HelpSupport.HelpSupportRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IHelpSupportRemote.SubmitHelpSupportRequest(global::GalroVex.Shared.Models.HelpSupport.HelpSupportRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SubmitHelpSupportRequest", ______typeParameters0);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIRalraliaPoisRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IRalraliaPoisRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIRalraliaPoisRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Pois.PoisRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Pois.PoisResponse> GetPoiListAt(global::GalroVex.Shared.Models.Pois.PoisRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPoiListAt", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Pois.PoisResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>> GetPoiCategories(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPoiCategories", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Pois.PoisRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Pois.PoisResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IRalraliaPoisRemote.GetPoiListAt(global::GalroVex.Shared.Models.Pois.PoisRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPoiListAt", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Pois.PoisResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IRalraliaPoisRemote.GetPoiCategories(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPoiCategories", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesILanguageRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILanguageRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesILanguageRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Translation.TbTranslationRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>> GetTranslations(global::GalroVex.Shared.Models.Translation.TbTranslationRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTranslations", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Translation.TbTranslationRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILanguageRemote.GetTranslations(global::GalroVex.Shared.Models.Translation.TbTranslationRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTranslations", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.Dictionary<string, string>>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesILasiAdminRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILasiAdminRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesILasiAdminRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsResponse[]> GetLasiFilesByLanguageCode(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLasiFilesByLanguageCode", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileResponse> GetLasiFile(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLasiFile", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsResponse[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILasiAdminRemote.GetLasiFilesByLanguageCode(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLasiFilesByLanguageCode", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileDetailsResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILasiAdminRemote.GetLasiFile(global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLasiFile", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LasiAdmin.LasiAdminFileResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesILoadingTimesRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadingTimesRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesILoadingTimesRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeResponse> GetLoadingTimes(global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLoadingTimes", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadingTimesRemote.GetLoadingTimes(global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLoadingTimes", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.LoadingTimes.LoadingTimeResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesILoadsOverviewRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadsOverviewRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesILoadsOverviewRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Loads.Details.Partner[]> GetPartners(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPartners", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Loads.Details.Partner[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Loads.Details.Partner[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadsOverviewRemote.GetPartners(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPartners", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Loads.Details.Partner[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesILoadTermsRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadTermsRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesILoadTermsRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::System.Net.Http.FormUrlEncodedContent) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<string?> GetAgb(global::System.Net.Http.FormUrlEncodedContent urlContent)
            {
                var arguments = new object[] { urlContent, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetAgb", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<string?>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::System.Net.Http.FormUrlEncodedContent) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<string?> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ILoadTermsRemote.GetAgb(global::System.Net.Http.FormUrlEncodedContent urlContent)
            {
                var arguments = new object[] { urlContent, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetAgb", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<string?>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIMaintenanceRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IMaintenanceRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIMaintenanceRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Maintenance.MaintenanceResponse> GetMaintenanceStatus(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetMaintenanceStatus", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Maintenance.MaintenanceResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Maintenance.MaintenanceResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IMaintenanceRemote.GetMaintenanceStatus(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetMaintenanceStatus", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Maintenance.MaintenanceResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesITermsOfUseRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesITermsOfUseRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseContentResponse> GetTermsOfUseMessage(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTermsOfUseMessage", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseContentResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse> GetTermsOfUseStatus(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTermsOfUseStatus", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse> SetTermsOfUseStatus(global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetTermsOfUseStatus", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.PrivacyPolicyResponse> GetPrivacyPolicyMessage(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPrivacyPolicyMessage", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.PrivacyPolicyResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseContentResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote.GetTermsOfUseMessage(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTermsOfUseMessage", ______typeParameters3);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseContentResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote.GetTermsOfUseStatus(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTermsOfUseStatus", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote.SetTermsOfUseStatus(global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetTermsOfUseStatus", ______typeParameters5);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.TermsOfUseStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.PrivacyPolicyResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITermsOfUseRemote.GetPrivacyPolicyMessage(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetPrivacyPolicyMessage", ______typeParameters6);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TermsOfUse.PrivacyPolicyResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesITrailerdokumenteRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITrailerdokumenteRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesITrailerdokumenteRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoResponse[]> GetTrailerDokumenteInfos(global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrailerDokumenteInfos", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.TrailerDokumentFileRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentFileResponse> GetTrailerDokumentFile(global::GalroVex.Shared.Models.Transports.TrailerDokumentFileRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrailerDokumentFile", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentFileResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoResponse[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITrailerdokumenteRemote.GetTrailerDokumenteInfos(global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrailerDokumenteInfos", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentInfoResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.TrailerDokumentFileRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentFileResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITrailerdokumenteRemote.GetTrailerDokumentFile(global::GalroVex.Shared.Models.Transports.TrailerDokumentFileRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrailerDokumentFile", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.TrailerDokumentFileResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesISeltarelRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesISeltarelRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse> GetTransportOrder(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTransportOrder", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> GetFreightDocumentStatus(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetFreightDocumentStatus", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task PostMilestoneAction(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PostMilestoneAction", ______typeParameters1);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task PutMilestoneMeta(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PutMilestoneMeta", ______typeParameters2);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote.GetTransportOrder(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTransportOrder", ______typeParameters3);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote.GetFreightDocumentStatus(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetFreightDocumentStatus", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote.PostMilestoneAction(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PostMilestoneAction", ______typeParameters5);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ISeltarelRemote.PutMilestoneMeta(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("PutMilestoneMeta", ______typeParameters6);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesITransportPlanRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportPlanRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesITransportPlanRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneResponse> GetTerminalMilestones(global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTerminalMilestones", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportPlanRemote.GetTerminalMilestones(global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTerminalMilestones", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.TransportPlan.TerminalMilestoneResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesITransportsOverviewRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesITransportsOverviewRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungenSearchRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenSearchResponse> Search(global::GalroVex.Shared.Models.Transports.LeistungenSearchRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenSearchResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.NamServiceResponse[]> SearchMissingTimerange(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SearchMissingTimerange", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.NamServiceResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SendLasiMeldung(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendLasiMeldung", ______typeParameters1);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SendWaschMeldung(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendWaschMeldung", ______typeParameters2);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.SeltarelOptionalDocumentsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SendOptionaleDokumenteMeldung(global::GalroVex.Shared.Models.Seltarel.SeltarelOptionalDocumentsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendOptionaleDokumenteMeldung", ______typeParameters3);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse> GetStoryline(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetStoryline", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task AddEreignis(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("AddEreignis", ______typeParameters5);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.MilestoneMetaResponse> EditMeta(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("EditMeta", ______typeParameters6);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.MilestoneMetaResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> GetFreightDocumentStatus(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetFreightDocumentStatus", ______typeParameters7);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.FrachtdokumenteRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> SendFrachtdokumente(global::GalroVex.Shared.Models.Seltarel.FrachtdokumenteRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendFrachtdokumente", ______typeParameters8);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungenActionsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenActionsResponse> GetLeistungenActions(global::GalroVex.Shared.Models.Transports.LeistungenActionsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLeistungenActions", ______typeParameters9);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenActionsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungsNoticeResponse> GetWrittenNotice(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetWrittenNotice", ______typeParameters10);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungsNoticeResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters11 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SetWrittenNoticeRead(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetWrittenNoticeRead", ______typeParameters11);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters12 = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.Guest.GuestAccountRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse> GetGuestLeistung(global::GalroVex.Shared.Transports.Guest.GuestAccountRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGuestLeistung", ______typeParameters12);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters13 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungenSearchRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenSearchResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.Search(global::GalroVex.Shared.Models.Transports.LeistungenSearchRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters13);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenSearchResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters14 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.AuthRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.NamServiceResponse[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SearchMissingTimerange(global::GalroVex.Shared.Models.AuthRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SearchMissingTimerange", ______typeParameters14);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.NamServiceResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters15 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SendLasiMeldung(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendLasiMeldung", ______typeParameters15);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters16 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SendWaschMeldung(global::GalroVex.Shared.Models.Seltarel.LoadSecurityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendWaschMeldung", ______typeParameters16);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters17 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.SeltarelOptionalDocumentsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SendOptionaleDokumenteMeldung(global::GalroVex.Shared.Models.Seltarel.SeltarelOptionalDocumentsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendOptionaleDokumenteMeldung", ______typeParameters17);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters18 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.GetStoryline(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetStoryline", ______typeParameters18);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungStorylineResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters19 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.AddEreignis(global::GalroVex.Shared.Models.Seltarel.ActionArtRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("AddEreignis", ______typeParameters19);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters20 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.MilestoneMetaResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.EditMeta(global::GalroVex.Shared.Models.Seltarel.MilestoneMetaRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("EditMeta", ______typeParameters20);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.MilestoneMetaResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters21 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.GetFreightDocumentStatus(global::GalroVex.Shared.Models.Seltarel.TransportOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetFreightDocumentStatus", ______typeParameters21);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters22 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Seltarel.FrachtdokumenteRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SendFrachtdokumente(global::GalroVex.Shared.Models.Seltarel.FrachtdokumenteRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SendFrachtdokumente", ______typeParameters22);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Seltarel.FreightDocumentStatusResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters23 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungenActionsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenActionsResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.GetLeistungenActions(global::GalroVex.Shared.Models.Transports.LeistungenActionsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetLeistungenActions", ______typeParameters23);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungenActionsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters24 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungsNoticeResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.GetWrittenNotice(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetWrittenNotice", ______typeParameters24);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.LeistungsNoticeResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters25 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.SetWrittenNoticeRead(global::GalroVex.Shared.Models.Transports.LeistungsNoticeRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("SetWrittenNoticeRead", ______typeParameters25);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters26 = new global::System.Type[] { typeof(global::GalroVex.Shared.Transports.Guest.GuestAccountRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITransportsOverviewRemote.GetGuestLeistung(global::GalroVex.Shared.Transports.Guest.GuestAccountRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetGuestLeistung", ______typeParameters26);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesITruckingOverviewRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITruckingOverviewRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesITruckingOverviewRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Search.TruckingOrderDetailsRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderDetailsResponse[]> GetTruckingDetails(global::GalroVex.Shared.Models.Search.TruckingOrderDetailsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTruckingDetails", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderDetailsResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Search.TruckingOrderRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderResponse[]> Search(global::GalroVex.Shared.Models.Search.TruckingOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Search.TruckingOrderDetailsRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderDetailsResponse[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITruckingOverviewRemote.GetTruckingDetails(global::GalroVex.Shared.Models.Search.TruckingOrderDetailsRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTruckingDetails", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderDetailsResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Search.TruckingOrderRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderResponse[]> global::GalroVex.Mobile.App.Interfaces.RemoteServices.ITruckingOverviewRemote.Search(global::GalroVex.Shared.Models.Search.TruckingOrderRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("Search", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Search.TruckingOrderResponse[]>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIUserRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IUserRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIUserRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.User.GetUserByWurmIdRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User?> GetUserByWurmId(global::GalroVex.Shared.Models.User.GetUserByWurmIdRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetUserByWurmId", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User?>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.User.GetUserByWurmIdRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User?> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IUserRemote.GetUserByWurmId(global::GalroVex.Shared.Models.User.GetUserByWurmIdRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetUserByWurmId", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Authentication.User?>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIZalnorioTbsRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTbsRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIZalnorioTbsRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse> CreateActivity(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CreateActivity", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest), typeof(int) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse> CreateActivityInBackground(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest request, int retryNumber)
            {
                var arguments = new object[] { request, retryNumber, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CreateActivityInBackground", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTbsRemote.CreateActivity(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CreateActivity", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest), typeof(int) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTbsRemote.CreateActivityInBackground(global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityRequest request, int retryNumber)
            {
                var arguments = new object[] { request, retryNumber, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("CreateActivityInBackground", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioActivityResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIZalnorioTrsRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTrsRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIZalnorioTrsRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.LtAppUserRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task InsertLtAppUserToZalnorioDatabase(global::GalroVex.Shared.Models.Zalnorio.LtAppUserRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("InsertLtAppUserToZalnorioDatabase", ______typeParameters);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdResponse> GetZalnorioTruckerId(global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetZalnorioTruckerId", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.LtAppUserRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTrsRemote.InsertLtAppUserToZalnorioDatabase(global::GalroVex.Shared.Models.Zalnorio.LtAppUserRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("InsertLtAppUserToZalnorioDatabase", ______typeParameters1);
                try {
                    await ((global::System.Threading.Tasks.Task)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IZalnorioTrsRemote.GetZalnorioTruckerId(global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetZalnorioTruckerId", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Zalnorio.ZalnorioTruckerIdResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.DebuggerNonUserCode]
        [global::GalroVex.Mobile.AppRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        partial class ZalbeTroAppInterfacesRemoteServicesIVideosRemote : global::GalroVex.Mobile.App.Interfaces.RemoteServices.IVideosRemote
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public ZalbeTroAppInterfacesRemoteServicesIVideosRemote(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.VideosResponse> GetVideoTutorials(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetVideoTutorials", ______typeParameters);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.VideosResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.TrainingDocumentsResponse> GetTrainingDocuments(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrainingDocuments", ______typeParameters0);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.TrainingDocumentsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.AppSurveyResponse> GetAppSurvey(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetAppSurvey", ______typeParameters1);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.AppSurveyResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.VideosResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IVideosRemote.GetVideoTutorials(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetVideoTutorials", ______typeParameters2);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.VideosResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.TrainingDocumentsResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IVideosRemote.GetTrainingDocuments(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetTrainingDocuments", ______typeParameters3);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.TrainingDocumentsResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }

            static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::GalroVex.Shared.Models.BaseRequest) };

            /// <inheritdoc />
            async global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.AppSurveyResponse> global::GalroVex.Mobile.App.Interfaces.RemoteServices.IVideosRemote.GetAppSurvey(global::GalroVex.Shared.Models.BaseRequest request)
            {
                var arguments = new object[] { request, };
                var rsf = requestBuilder.BuildRestResultFuncForMethod("GetAppSurvey", ______typeParameters4);
                try {
                    return await ((global::System.Threading.Tasks.Task<global::GalroVex.Shared.Models.Videos.AppSurveyResponse>)rsf(Client, arguments)).
                        ConfigureAwait(false);
                }
                catch(global::System.Exception ex) {
                    throw ex;
                }
            }
        }
    }
}
