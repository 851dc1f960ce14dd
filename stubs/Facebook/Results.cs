// Stand-in for the Facebook SDK's result interfaces, and the one result the stand-in SDK answers
// with (an error or a cancel, no data).
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult, IAccessTokenRefreshResult
    {
        public Result(string error, bool cancelled) { Error = error; Cancelled = cancelled; }
        public string Error { get; }
        public bool Cancelled { get; }
        public string RawResult => "";
        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        /// <summary>
        /// Always null here; the SDK fills it when a Graph request returns an image.
        /// </summary>
        public Texture2D Texture => null;
        public string PostId => null;
    }
}
