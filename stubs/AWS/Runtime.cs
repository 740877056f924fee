// Stand-in for the AWS SDK's Amazon.Runtime and Amazon.CognitoIdentity types that src names.
using System;

namespace Amazon.Runtime
{
    public abstract class AWSCredentials { }

    public class AmazonWebServiceResponse
    {
        public System.Net.HttpStatusCode HttpStatusCode { get; set; }
    }

    public class AmazonServiceException : Exception
    {
        public System.Net.HttpStatusCode StatusCode { get; private set; }

        public AmazonServiceException(string message, System.Net.HttpStatusCode statusCode, Exception inner = null)
            : base(message, inner) { StatusCode = statusCode; }
    }

    public class AsyncOptions { }

    public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject)
        where TRequest : class where TResponse : class;

    /// <summary>What a callback-style call hands to its callback: the request, and either a response or an exception.</summary>
    public class AmazonServiceResult<TRequest, TResponse> where TRequest : class where TResponse : class
    {
        public TRequest Request { get; private set; }
        public TResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        public object state { get; private set; }

        public AmazonServiceResult(TRequest request, TResponse response, Exception exception, object state)
        {
            Request = request;
            Response = response;
            Exception = exception;
            this.state = state;
        }
    }
}

namespace Amazon.CognitoIdentity
{
    /// <summary>Names an identity pool; the folder-backed store asks for no sign-in.</summary>
    public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
    {
        public string IdentityPoolId { get; private set; }
        public RegionEndpoint Region { get; private set; }

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            IdentityPoolId = identityPoolId;
            Region = region;
        }
    }
}
