/*
 * Runs a Google OAuth2 sign-in for the email and profile scopes, then reads the signed-in
 * account's user info and copies it into a UserProfile. A timer cancels the authorization after
 * timeoutSeconds. Any exception from either step is logged and turned into a null result, so
 * callers only need to test for null. UserProfile.Validate then checks that email, user id and
 * display name are present.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Http;
using Google.Apis.Oauth2.v2;
using Google.Apis.Oauth2.v2.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using ConfigApplicationSecrets = Google.Apis.Auth.OAuth2.ClientSecrets;
using StringResources;
using App.Packing;

namespace App.Chat
{
    public class GoogleSignIn
    {
	    public static async Task<UserProfile> SignInAsync( string clientId, string clientSecret, string applicationName, double timeoutSeconds = 120d )
	    {
	        try
	        {
	            // The token is cancelled after timeoutSeconds; the default of 120 gives the user
	            // two minutes to finish authorizing.
	            CancellationTokenSource cT = new CancellationTokenSource();
	            cT.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                UserCredential userCred = await GoogleWebAuthorizationBroker.
		            AuthorizeAsync(new ConfigApplicationSecrets{ 
			                ClientId = clientId, 
			                ClientSecret = clientSecret }, 
		                new[]{ Oauth2Service.Scope.UserinfoEmail, 
			                Oauth2Service.Scope.UserinfoProfile }, 
			                StringTable.GetAuthUser(), 
			                cT.Token);
		
                // If the timeout has already passed when authorization returns, the credential is
                // discarded and null returned, so user info is never fetched.
                if (cT.IsCancellationRequested)
                {
	                Logger.Warn(StringTable.GetSignInTimeout());
                	return null;
                }

                // Execute runs the user-info request synchronously, authenticated by the
                // credential just obtained; anything it throws falls to the catch below.
                Userinfo uI = new Oauth2Service(new BaseClientService.Initializer { 
	                HttpClientInitializer = userCred, 
	                ApplicationName = applicationName })
		            .Userinfo.Get().Execute();
		
                return new UserProfile
                {
	                userId = uI.Id,
	                displayName = uI.Name,
	                email = uI.Email,
	                givenName = uI.GivenName,
	                locale = uI.Locale,
	                gender = uI.Gender,
	                familyName = uI.FamilyName,
	                verifiedEmail = uI.VerifiedEmail
                };
	        }
	        catch(Exception gEx)
	        {
		        Logger.Error(gEx);
		        return null;
            }
	
	    }

	    public class UserProfile
        {
            public string userId;
            public string displayName;
            public string givenName;
            public string email;
            public string locale;
            public string gender;
            public string familyName;
            public string unusedField;
            public bool? verifiedEmail;

            /// <summary>
            /// Checks email, then user id, then display name, and stops at the first empty one, so
            /// at most one warning is logged; Reasons set to false suppresses the warning but keeps
            /// the same result.
            /// </summary>
            public bool Validate(bool Reasons = true)
            {
                if (CardUtil.IsEmpty(email)) //Email missing
                {
                    if (Reasons) Logger.Warn(StringTable.GetMissingEmail());
                    return false;
                }

                if (CardUtil.IsEmpty(userId)) //Id missing
                {
                    if (Reasons) Logger.Warn(StringTable.GetMissingUserId());
                    return false;
                }

                if (CardUtil.IsEmpty(displayName)) //Name missing
                {
                    if (Reasons) Logger.Warn(StringTable.GetMissingName());
                    return false;
                }
                return true;
            }
            
            /// <summary>
            /// Email and display name are joined by the field separator, then the group separator,
            /// then given and family name joined by the field separator, followed by a fixed
            /// trailing string from StringTable.
            /// </summary>
            public override string ToString() => email + StringTable.GetFieldSeparator() + displayName + StringTable.GetGroupSeparator() + givenName + StringTable.GetFieldSeparator() + familyName + StringTable.GetString316();
        }
    }
}
