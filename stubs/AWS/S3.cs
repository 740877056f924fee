// Stand-in for the AWS SDK's Amazon.S3 client (engine flavour, callback style): each bucket is a folder
// under the folder named by the AWS_STANDIN_S3_ROOT setting (default: aws-s3-standin beside the program, which the
// processes of one build share and no other run on the machine sees).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Amazon.Runtime;
using Amazon.S3.Model;

namespace Amazon.S3
{
    public sealed class S3CannedACL
    {
        public static readonly S3CannedACL Private = new S3CannedACL("private");
        public static readonly S3CannedACL PublicRead = new S3CannedACL("public-read");

        public string Value { get; private set; }

        private S3CannedACL(string value) { Value = value; }
    }

    public interface IAmazonS3
    {
        void ListObjectsAsync(ListObjectsRequest request, AmazonServiceCallback<ListObjectsRequest, ListObjectsResponse> callback, AsyncOptions options = null);
        void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AsyncOptions options = null);
        void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback, AsyncOptions options = null);
    }

    /// <summary>Answers every call at once, from the folders on this machine, and then runs the callback.</summary>
    public class AmazonS3Client : IAmazonS3
    {
        public const string RootSetting = "AWS_STANDIN_S3_ROOT";
        private const int MaxKeysPerPage = 1000;

        public AWSCredentials Credentials { get; private set; }
        public RegionEndpoint Region { get; private set; }

        public AmazonS3Client(AWSCredentials credentials, RegionEndpoint region)
        {
            // Credentials and region are only stored here, and no request is signed or checked
            // against them, unlike the SDK's client.
            Credentials = credentials;
            Region = region;
        }

        public static string RootFolder
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(RootSetting);
                return string.IsNullOrEmpty(root) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "aws-s3-standin") : root;
            }
        }

        public void ListObjectsAsync(ListObjectsRequest request, AmazonServiceCallback<ListObjectsRequest, ListObjectsResponse> callback, AsyncOptions options = null)
        {
            Answer(request, callback, () =>
            {
                string bucket = BucketFolder(request.BucketName);
                string prefix = request.Prefix ?? "";
                var keys = Directory.GetFiles(bucket, "*", SearchOption.AllDirectories)
                    .Select(f => f.Substring(bucket.Length + 1).Replace(Path.DirectorySeparatorChar, '/'))
                    .Where(k => k.StartsWith(prefix, StringComparison.Ordinal)
                                && (string.IsNullOrEmpty(request.Marker) || string.CompareOrdinal(k, request.Marker) > 0))
                    .OrderBy(k => k, StringComparer.Ordinal)
                    .ToList();
                int max = request.MaxKeys > 0 ? Math.Min(request.MaxKeys, MaxKeysPerPage) : MaxKeysPerPage;
                var response = new ListObjectsResponse { HttpStatusCode = HttpStatusCode.OK, IsTruncated = keys.Count > max };
                foreach (string key in keys.Take(max))
                {
                    var info = new FileInfo(Path.Combine(bucket, key));
                    response.S3Objects.Add(new S3Object { BucketName = request.BucketName, Key = key, Size = info.Length, LastModified = info.LastWriteTimeUtc });
                }
                if (response.IsTruncated)
                    response.NextMarker = response.S3Objects[response.S3Objects.Count - 1].Key;
                return response;
            });
        }

        public void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AsyncOptions options = null)
        {
            var request = new GetObjectRequest { BucketName = bucketName, Key = key };
            Answer(request, callback, () =>
            {
                string file = ObjectFile(bucketName, key);
                if (!File.Exists(file))
                    throw new AmazonServiceException("The specified key does not exist.", HttpStatusCode.NotFound);
                return new GetObjectResponse
                {
                    HttpStatusCode = HttpStatusCode.OK,
                    BucketName = bucketName,
                    Key = key,
                    ResponseStream = new MemoryStream(File.ReadAllBytes(file), false)
                };
            });
        }

        public void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback, AsyncOptions options = null)
        {
            Answer(request, callback, () =>
            {
                // The request's CannedACL and Region are not used here, whereas S3 applies the ACL
                // to the stored object.
                string file = ObjectFile(request.Bucket, request.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (var output = File.Create(file))
                    request.InputStream?.CopyTo(output);
                return new PostObjectResponse { HttpStatusCode = HttpStatusCode.NoContent };
            });
        }

        /// <summary>
        /// Runs the work and then the callback before the calling method returns, on the calling
        /// thread; the SDK's client returns first and calls back later.
        /// </summary>
        private static void Answer<TRequest, TResponse>(TRequest request, AmazonServiceCallback<TRequest, TResponse> callback, Func<TResponse> work)
            where TRequest : class where TResponse : class
        {
            TResponse response = null;
            Exception error = null;
            try { response = work(); }
            catch (AmazonServiceException x) { error = x; }
            catch (Exception x) when (x is IOException || x is UnauthorizedAccessException)
            {
                error = new AmazonServiceException(x.Message, HttpStatusCode.InternalServerError, x);
            }
            if (callback == null) return;
            try { callback(new AmazonServiceResult<TRequest, TResponse>(request, response, error, null)); }
            catch (Exception x) { Console.Error.WriteLine("Exception in an S3 callback: " + x); }
        }

        /// <summary>A bucket exists when its folder does.</summary>
        private static string BucketFolder(string bucketName)
        {
            string root = Path.GetFullPath(RootFolder);
            string bucket = string.IsNullOrEmpty(bucketName) ? null : Path.GetFullPath(Path.Combine(root, bucketName));
            if (bucket == null || Path.GetDirectoryName(bucket) != root.TrimEnd(Path.DirectorySeparatorChar) || !Directory.Exists(bucket))
                throw new AmazonServiceException("The specified bucket does not exist.", HttpStatusCode.NotFound);
            return bucket;
        }

        private static string ObjectFile(string bucketName, string key)
        {
            string bucket = BucketFolder(bucketName);
            string file = string.IsNullOrEmpty(key) ? bucket : Path.GetFullPath(Path.Combine(bucket, key));
            if (!file.StartsWith(bucket + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                throw new AmazonServiceException("The key is not valid.", HttpStatusCode.BadRequest);
            return file;
        }
    }
}

namespace Amazon.S3.Model
{
    public class ListObjectsRequest
    {
        public string BucketName { get; set; }
        public string Prefix { get; set; }
        public string Marker { get; set; }
        public int MaxKeys { get; set; }
    }

    public class S3Object
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public long Size { get; set; }
        public DateTime LastModified { get; set; }
    }

    public class ListObjectsResponse : AmazonWebServiceResponse
    {
        public List<S3Object> S3Objects { get; set; } = new List<S3Object>();
        public bool IsTruncated { get; set; }
        public string NextMarker { get; set; }
    }

    public class GetObjectRequest
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
    }

    public class GetObjectResponse : AmazonWebServiceResponse
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public Stream ResponseStream { get; set; }
    }

    public class PostObjectRequest
    {
        public string Bucket { get; set; }
        public string Key { get; set; }
        public Stream InputStream { get; set; }
        public S3CannedACL CannedACL { get; set; }
        public RegionEndpoint Region { get; set; }
    }

    public class PostObjectResponse : AmazonWebServiceResponse { }
}
