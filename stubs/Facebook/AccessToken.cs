// Stand-in for the Facebook SDK's AccessToken: nobody is signed in, so there is no current token.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken => null;
    }
}
