/*
 * Uploads byte arrays to an S3 bucket one at a time, reads bucket keys page by page, and downloads
 * objects, all through one lazily built AmazonS3Client that signs in with Cognito identity-pool
 * credentials. PostBytes either starts a post or queues it behind the active one, and the SDK
 * completion callback moves the finished post to completedPosts and starts the next queued post.
 * Upload handlers are not run from that completion path: Update must be called regularly to drain
 * completedPosts and invoke them. Every request uses the shared active bucket and region, and
 * changing the region drops the client so the next access rebuilds it for the new endpoint.
 */
using System.Collections.Generic;
using System.IO;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class S3Manager
    {
        /// <summary>
        /// Static logger shared by this class and the nested PostData; the attributes keep it out
        /// of JSON and binary serialization.
        /// </summary>
        [JsonIgnore]
        [System.NonSerialized]
        private static readonly ILog logger = Logger.GetLogger("S3Manager", LogLevel.Log);

        /// <summary>
        /// Credentials come from this identity pool, which is looked up in its own region and does
        /// not follow the active bucket region.
        /// </summary>
        private const string identityPoolID = "YOUR_COGNITO_IDENTITY_POOL_ID";
        private const string cognitoIdentityRegion = "us-west-2";

        /// <summary>
        /// Fallback bucket and region, used by the constructor, by ResetActiveBucket, and by
        /// SetActiveBucket whenever it gets a null or empty argument.
        /// </summary>
        private const string baseBucket = "example-logs-bucket"; // first logging bucket set up
        private const string baseBucketRegion = "us-west-2";
               
        /// <summary>
        /// Set true at the end of the constructor; PostBytes refuses uploads while it is false.
        /// </summary>
        public bool initialized = false;
        
        /// <summary>
        /// Cached client; SetActiveBucket and ResetActiveBucket null it when the region changes, so
        /// the Client getter rebuilds it against the new endpoint.
        /// </summary>
        private IAmazonS3 _s3Client;

        /// <summary>
        /// Built once on first use and kept for the life of this instance, even across region
        /// changes.
        /// </summary>
        private AWSCredentials _credentials;

        /// <summary>
        /// This is resolved on every read, and Client is created again when the region changes.
        /// Posts also pass Region on each request.
        /// </summary>
        private RegionEndpoint S3Region { get { return RegionEndpoint.GetBySystemName(activeBucketRegion); } }

        /// <summary>
        /// Bucket and region used by posts, listings and GetObject; empty inputs fall back to the
        /// base values, so after construction neither is null or empty.
        /// </summary>
        private string activeBucket;
        private string activeBucketRegion;

        private RegionEndpoint CognitoIdentityRegion { get { return RegionEndpoint.GetBySystemName(cognitoIdentityRegion); } }

        private AWSCredentials Credentials
        {
            get
            {
                if (_credentials == null)
                    _credentials = new CognitoAWSCredentials(identityPoolID, CognitoIdentityRegion);
                return _credentials;
            }
        }

        /// <summary>
        /// Built on first access from the cached credentials and the S3Region of that moment, so
        /// the client stays bound to that region until it is nulled.
        /// </summary>
        private IAmazonS3 Client
        {
            get
            {
                if (_s3Client == null)
                {
                    _s3Client = new AmazonS3Client(Credentials, S3Region);
                }
                return _s3Client;
            }
        }

        /// <summary>
        /// Posts waiting for the active one to finish, kept in call order.
        /// </summary>
        private Queue<PostData> pendingPosts = new Queue<PostData> ();
        /// <summary>
        /// Finished posts waiting for their handlers; PostComplete fills it, Update drains it, and
        /// both lock it.
        /// </summary>
        private Queue<PostData> completedPosts = new Queue<PostData>();
        /// <summary>
        /// Non-null while an upload is in flight; this is what keeps posts strictly one at a time.
        /// </summary>
        private PostData activePost = null;

        /// <summary>
        /// Accumulator and callback for the listing in progress; a second ListActiveBucket call
        /// before the first finishes replaces both.
        /// </summary>
        private List<string> bucketItems;
        private System.Action<List<string>> onRecieveList;

        public S3Manager()
        {
            // Sets the base bucket and region before the client is ever built, so the first Client
            // access uses the base region.
            SetActiveBucket(baseBucket, baseBucketRegion);

            // attach unitybehavior to normal go
            // asaigning custom http client in case default client has issues with .net4.5
            UnityInitializer.AttachToGameObject(ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.gameObject);
            AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;

            initialized = true;
         
        }

        /// <summary>
        /// Example: with us-west-2 active, SetActiveBucket("b", "eu-west-1") drops the client and
        /// switches both values; SetActiveBucket(null, null) returns to the base bucket and region
        /// and drops the client only if the region differed.
        /// </summary>
        public void SetActiveBucket(string bucket, string region)
        {
            var newRegion = string.IsNullOrEmpty(region) ? baseBucketRegion : region;
            if (newRegion != activeBucketRegion)
                _s3Client = null;
            activeBucketRegion = newRegion;
            activeBucket = string.IsNullOrEmpty(bucket) ? baseBucket : bucket;
        }

        /// <summary>
        /// Same effect as SetActiveBucket(null, null).
        /// </summary>
        public void ResetActiveBucket()
        {
            activeBucket = baseBucket;
            if (activeBucketRegion != baseBucketRegion)
                _s3Client = null;
            activeBucketRegion = baseBucketRegion;
        }

        /// <summary>
        /// Receives true only when the upload had no exception and returned HTTP 200 or 204; it is
        /// invoked from Update.
        /// </summary>
        public delegate void PostHandler(bool success);
        /// <summary>
        /// If the constructor has not finished, returns without queuing and without calling the
        /// handler. Otherwise the data is either posted now or appended to pendingPosts, and
        /// PostComplete later starts queued items.
        /// </summary>
        public void PostBytes(byte[] bytes, string fileName, PostHandler callback)
        {
            if (!initialized)
            {
                logger.LogWarning("S3 was not initialized!");
                return;
            }
            
            var newPost = new PostData(bytes, fileName, callback);

            // Wait until our current post is done before accepting a new one
            if (activePost != null)
            {
                pendingPosts.Enqueue(newPost);
                logger.LogDebug(string.Format("Enqueue post data. queue size = {0}", pendingPosts.Count));

            }
            else
            {
                Post(newPost);
            }
        }

        // Posts a single set of data
        private void Post(PostData postData)
        {
            // Don't allow multiple posts to execute at the same time
            if (activePost != null)
            {
                logger.LogError("Unable to post while a post is already active.");
                return;
            }

            // If building or starting the request throws, the SDK callback never runs, so
            // PostComplete is called directly with a null result; that clears activePost, advances
            // the queue, and Done later reports failure.
            var postObjectThrew = false;
            // Set before the try so that PostComplete, on either path, has a post to finish.
            activePost = postData;
            logger.Log($"Posting {activePost.FileName}");
            try
            {
                // build the request
                var postObjectRequest = new PostObjectRequest
                {
                    // required options
                    Bucket = activeBucket,
                    Key = activePost.FileName,
                    InputStream = activePost.GetStream(),
                    CannedACL = S3CannedACL.Private,
                    Region = S3Region
                };

                // just the response callback for the moment

                // Make the  async request
                Client.PostObjectAsync(postObjectRequest, PostComplete, null);
            }
            catch (System.Exception x)
            {
                logger.LogError($"Posting threw an exception:\n{x}");
                postObjectThrew = true;
            }

            // if unity callback never gets called above, mark this as being done
            if(postObjectThrew)
                PostComplete(null);
        }

        // Async callback when post is complete (successful or not).
        private void PostComplete(AmazonServiceResult<PostObjectRequest, PostObjectResponse> result)
        {
            // Done with the active post data, so mark it as completed.
            activePost.SetResult(result);
            // SetResult has stored the result and closed the upload stream; the post now waits
            // here until Update fires its handler.
            lock(completedPosts)
                completedPosts.Enqueue(activePost); 
            
            // Cleared before dequeuing, because Post logs an error and drops the item while
            // activePost is set.
            activePost = null;

            // Grab the next post from the queue
            PostData nextPost = null;
            lock (pendingPosts)
            { 
                if (pendingPosts.Count > 0)
                {
                    nextPost = pendingPosts.Dequeue();
                }
            }

            // if there's something queued, post it!
            if (nextPost != null)
            {
                // The count logged is the size after this dequeue.
                logger.LogDebug(string.Format("Dequeued next post data. queue size = {0}", pendingPosts.Count));
                Post(nextPost);
            }
        }

        /// <summary>
        /// Starts a fresh key listing; a null or empty prefix lists the whole bucket. The callback
        /// gets every key only after the last page has arrived.
        /// </summary>
        public void ListActiveBucket(string prefix, System.Action<List<string>> onRecieveList)
        {
            bucketItems = new List<string>();
            this.onRecieveList = onRecieveList;

            ListObjectsRequest listRequest = null;

            if (string.IsNullOrEmpty(prefix))
            {
                listRequest = new ListObjectsRequest();
                listRequest.BucketName = activeBucket;
            }
            else
            {
                listRequest = new ListObjectsRequest
                {
                    BucketName = activeBucket,
                    Prefix = prefix
                };
            }

            ListObjects(listRequest);
        }

        private void ListObjects(ListObjectsRequest request)
        {
            Client.ListObjectsAsync(request, ListResponse);
        }

        /// <summary>
        /// On error the callback still fires with the keys gathered so far (empty if the first page
        /// failed), and then the listing state is cleared. Otherwise each page's keys are appended;
        /// if the service returns 1,000 keys per page, 2,500 keys take three responses before the
        /// callback runs.
        /// </summary>
        private void ListResponse(AmazonServiceResult<ListObjectsRequest, ListObjectsResponse> response)
        {
            if (response.Exception != null)
            {
                logger.LogError(response.Exception.Message);
                // fire callback on failure
                if (onRecieveList != null)
                    onRecieveList(bucketItems);

                bucketItems = null;
                onRecieveList = null;
                return;
            }

            bucketItems.AddRange(response.Response.S3Objects.ConvertAll(x => x.Key));

            if (response.Response.IsTruncated)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.LogDebug($"Truncated Response. {bucketItems.Count} entries.");
                }
                // Continues after NextMarker with the same prefix; each reply comes back into this
                // method until a page is not truncated.
                ListObjects(new ListObjectsRequest
                {
                    BucketName = activeBucket, 
                    Prefix = response.Request.Prefix,
                    Marker = response.Response.NextMarker
                });
            }
            else
            {
                if (logger.IsDebugEnabled)
                {
                    logger.LogDebug($"Last Response Received. {bucketItems.Count} entries.");
                }

                // fire callback after list retrieved
                if (onRecieveList != null)
                    onRecieveList(bucketItems);

                // Cleared so the finished listing's list and callback are not reused by the next
                // call.
                bucketItems = null;
                onRecieveList = null;
            }
        }

        /// <summary>
        /// Reads from the active bucket; the key is passed on unchanged.
        /// </summary>
        public void GetObject(string key, System.Action<byte[]> onReceiveObject)
        {
            GetObjectDirect(activeBucket, key, onReceiveObject);
        }

        /// <summary>
        /// Uses the given bucket but the client of the active region. When a stream arrives it is
        /// copied fully into memory and handed back as a byte array; otherwise the exception
        /// message is logged and the callback gets null, so callers must handle null.
        /// </summary>
        public void GetObjectDirect(string bucket, string key, System.Action<byte[]> onReceivedObject)
        {
            Client.GetObjectAsync(bucket, key, (responseObj) =>
            {
                var response = responseObj.Response;
                if (response != null && response.ResponseStream != null)
                {
                    using (MemoryStream mem = new MemoryStream())
                    {
                        response.ResponseStream.CopyTo(mem);

                        // hand back
                        if (onReceivedObject != null)
                            onReceivedObject(mem.ToArray());
                    }
                }
                else
                {
                    logger.LogError(responseObj.Exception.Message);
                    onReceivedObject?.Invoke(null);
                }
            });
        }

        /// <summary>
        /// The only place post handlers run. The completedPosts lock is held while each handler
        /// runs, and PostComplete waits on it to enqueue.
        /// </summary>
        public void Update()
        {
            lock (completedPosts)
            {
                if (logger.IsDebugEnabled && completedPosts.Count > 0)
                {
                    logger.LogDebug($"Calling callbacks events for {completedPosts.Count} postts");
                }

                while (completedPosts.Count > 0)
                {
                    var result = completedPosts.Dequeue();
                    result.Done();
                }
            }
        }

        /// <summary>
        /// One upload: its bytes, its handler, the stream built for the request and the SDK result,
        /// which Done turns into a success flag.
        /// </summary>
        private class PostData
        {
            private byte[] bytes;
            private PostHandler callback;
            private System.IO.Stream stream;
            private AmazonServiceResult<PostObjectRequest, PostObjectResponse> result;

            public string FileName { get; private set; }
            public string Path { get; private set; }

            public PostData(byte[] bytes, string fileName, PostHandler callback)
            {
                // Bad bytes are only logged and the object is still built; a null array makes
                // GetStream throw inside Post's try, which becomes a failed result.
                if (bytes == null || bytes.Length == 0)
                {
                    logger.LogError("PostData was given bad bytes!");
                }
                this.bytes = bytes;
                this.callback = callback;
                FileName = fileName;
            }

            /// <summary>
            /// Built once, on first use, over the stored byte array.
            /// </summary>
            public System.IO.Stream GetStream()
            {
                if (stream == null)
                {
                    stream = new System.IO.MemoryStream(bytes);
                }
                return stream;
            }

            /// <summary>
            /// The stream is closed as soon as the result arrives, well before Update runs the
            /// handler.
            /// </summary>
            public void SetResult(AmazonServiceResult<PostObjectRequest, PostObjectResponse> result)
            {
                this.result = result;
                Dispose();
            }

            /// <summary>
            /// Success needs a non-null result, no exception, a response and status 200 or 204. A
            /// null result (the path taken when Post threw) logs nothing here because Post already
            /// logged, and the handler gets false. Exceptions from the handler are caught so Update
            /// goes on to the remaining posts.
            /// </summary>
            public void Done()
            {
                var success = result != null
                        && result.Exception == null
                        && result.Response != null
                        && (result.Response.HttpStatusCode == System.Net.HttpStatusCode.OK ||
                            result.Response.HttpStatusCode == System.Net.HttpStatusCode.NoContent);

                // check for success
                if (success)
                {
                    logger.Log("Uploaded " + FileName);
                }
                else if (result != null)
                {
                    logger.LogError($"Failed to upload {FileName}\n" +
                                    $"\t{(result.Response != null ? result.Response.HttpStatusCode.ToString() : "received no response")}\n" +
                                    $"\t{(result.Exception != null ? result.Exception.ToString() : "no exception thrown")}");
                }
                

                // execute the callback
                if (callback != null)
                {
                    try
                    {
                        callback(success);
                    }
                    catch (System.Exception x)
                    {
                        logger.LogError(x);
                    }
                }
            }

            /// <summary>
            /// Safe to call repeatedly: it returns early once the stream has been closed and
            /// nulled.
            /// </summary>
            private void Dispose()
            {
                if (stream == null) return;
                stream.Close();
                stream = null;
            }
        }
    }
}
