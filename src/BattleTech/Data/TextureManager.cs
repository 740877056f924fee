/*
 * Loads textures by resource ID and caches them by ID. RequestTexture answers from the cache at
 * once, joins a pending load for the same ID, or queues a new raw-data request whose path comes
 * from the resource locator's manifest entry. SetResourceLocator must therefore be called before
 * the first uncached request. Each frame, Update advances only the head of the queue; when that
 * request finishes, its bytes are decoded as DDS, PNG/JPG or raw data, cached, and passed to the
 * callbacks. Cached textures stay until RemoveTexture or Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.Data {
    public class TextureManager : MonoBehaviour {
        /// <summary>
        /// Used as the URL scheme that GetPath puts before manifest file paths for the WWW and
        /// WebRequest methods.
        /// </summary>
        private const string DOWNLOAD_LOCATION = "file";
        private const int DDS_HEADER_SIZE = 128;

        public Material PlaceholderUnfinishedMaterial;
        public Material PlaceholderImpostorMaterial;

        [SerializeField]
        private LoadingMethod loadingMethod;

        private BattleTechResourceLocator resourceLocator;

        /// <summary>
        /// Queue of pending loads; only the head is advanced by Update, so loads finish one at a
        /// time in request order.
        /// </summary>
        private List<TextureLoadRequest> activeLoads = new List<TextureLoadRequest>();
        /// <summary>
        /// Cache of finished textures by resource ID; entries stay until RemoveTexture or Clear.
        /// </summary>
        private Dictionary<string, Texture2D> loadedTextures = new Dictionary<string, Texture2D>();

        private void OnDestroy() {
            this.PlaceholderImpostorMaterial = null;
            this.PlaceholderUnfinishedMaterial = null;
        }

        public void SetResourceLocator(BattleTechResourceLocator resourceLocator) {
            this.resourceLocator = resourceLocator;
        }

        public bool Contains(string resourceId) {
            return this.loadedTextures.ContainsKey(resourceId);
        }

        public void InsertTexture(string id, Texture2D texture) {
            // A texture already cached under this ID is kept and the new one ignored.
            if (!this.loadedTextures.ContainsKey(id)) {
                this.loadedTextures.Add(id, texture);
            }
        }

        public void RequestTexture(string resourceId, TextureLoaded loadedCallback, LoadFailed error) {
            if (this.loadedTextures.ContainsKey(resourceId)) {
                if (loadedCallback != null) {
                    loadedCallback(this.loadedTextures[resourceId]);
                }
                return;
            }

            TextureLoadRequest pending = this.activeLoads.Find(x => x.loadRequest.Id == resourceId);
            // A load for this ID is already queued, so the callback is chained onto it and one
            // load serves every caller.
            if (pending != null) {
                pending.callback += loadedCallback;
                return;
            }

            RawDataLoadRequest request;
            switch (this.loadingMethod) {
                case LoadingMethod.WWW:
                    request = new WWWLoadData();
                    break;
                case LoadingMethod.WebRequest:
                    request = new WebRequestData();
                    break;
                default:
                    request = new DirectLoadData();
                    break;
            }
            // GetPath needs the resource locator, so SetResourceLocator must have been called
            // first.
            request.Init(resourceId, this.GetPath(resourceId));
            this.activeLoads.Add(new TextureLoadRequest(loadedCallback, error, request));
        }

        public Texture2D GetLoadedTexture(string resourceId) {
            Texture2D texture = null;
            if (this.Contains(resourceId)) {
                texture = this.loadedTextures[resourceId];
            } else {
                Debug.LogWarning(string.Format("Texture {0} was requested, but has not been loaded", resourceId));
            }
            return texture;
        }

        public void ReportLoadedTextures() {
            string report = "";
            foreach (string key in this.loadedTextures.Keys) {
                report += string.Format("{0} - {1}x{2}\n", key, this.loadedTextures[key].width, this.loadedTextures[key].height);
            }
            Debug.LogWarning(report);
        }

        public bool RemoveTexture(string id) {
            return this.loadedTextures.Remove(id);
        }

        public void Clear() {
            this.loadedTextures.Clear();
        }

        private string GetPath(string resourceId) {
            VersionManifestEntry entry = this.resourceLocator.EntryByID(resourceId, BattleTechResourceType.Texture2D, false);
            if (entry == null) {
                Debug.LogError("Could not find Texture2D Manifest entry for Id: " + resourceId);
                // Logs the error and returns an empty path rather than throwing.
                return "";
            }
            switch (this.loadingMethod) {
                case LoadingMethod.WWW:
                case LoadingMethod.WebRequest:
                    return string.Format("{0}://{1}", DOWNLOAD_LOCATION, entry.FilePath);
                default:
                    return entry.FilePath;
            }
        }

        private void ProcessCompletedRequest(TextureLoadRequest completed) {
            string message = "";
            if (completed.loadRequest.IsError(out message)) {
                message = string.Format("Failed to load texture {0} with error {1}", completed.loadRequest.Id, message);
                Debug.LogError(message);
                if (completed.error != null) {
                    completed.error(message);
                }
                return;
            }

            Texture2D texture;
            // The ID may have been cached through InsertTexture while the load was pending;
            // reusing that texture keeps Add from throwing on a duplicate key.
            if (this.loadedTextures.ContainsKey(completed.loadRequest.Id)) {
                texture = this.loadedTextures[completed.loadRequest.Id];
            } else {
                texture = TextureFromBytes(completed.loadRequest.GetBytes());
                this.loadedTextures.Add(completed.loadRequest.Id, texture);
            }
            if (completed.callback != null) {
                completed.callback(texture);
            }
        }

        private void Update() {
            // Update is called only on the head request, and at most one finished request is
            // processed per frame.
            if (this.activeLoads.Count > 0 && this.activeLoads[0].loadRequest.Update()) {
                try {
                    this.ProcessCompletedRequest(this.activeLoads[0]);
                } finally {
                    this.activeLoads.RemoveAt(0);
                }
            }
        }

        private static Texture2D TextureFromBytes(byte[] data) {
            // DDS is checked first and goes through the DXT loader; other data fills a 2x2 texture
            // that LoadImage resizes for PNG or JPG.
            if (IsDDS(data)) {
                return LoadTextureDXT(data);
            }
            Texture2D texture = new Texture2D(2, 2);
            texture.mipMapBias = 0f;
            texture.anisoLevel = 2;
            if (IsPNG(data) || IsJPG(data)) {
                ImageConversion.LoadImage(texture, data);
            } else {
                texture.LoadRawTextureData(data);
            }
            texture.Apply();
            return texture;
        }

        public static bool IsPNG(byte[] data) {
            byte[] signature = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };
            // Compares the first eight bytes with a fixed signature; an array shorter than eight
            // bytes makes the index go out of range and throws.
            for (int i = 0; i < signature.Length; i++) {
                if (data[i] != signature[i]) {
                    return false;
                }
            }
            return true;
        }

        public static bool IsJPG(byte[] data) {
            byte[] startMarker = new byte[] { 255, 216 };
            byte[] endMarker = new byte[] { 255, 217 };
            return data[0] == startMarker[0] && data[1] == startMarker[1]
                && data[data.Length - 2] == endMarker[0] && data[data.Length - 1] == endMarker[1];
        }

        public static bool IsDDS(byte[] data) {
            // Decides on a single byte at offset 4; arrays shorter than five bytes throw.
            return data[4] == 124;
        }

        public static Texture2D LoadTextureDXT(byte[] ddsBytes) {
            if (ddsBytes[4] != 124) {
                throw new Exception("Invalid DDS DXTn texture. Unable to read");
            }

            // Bytes 84 to 87 hold a four-character code; only DXT1 and DXT5 are accepted, and
            // anything else throws.
            byte[] fourCC = new byte[] { ddsBytes[84], ddsBytes[85], ddsBytes[86], ddsBytes[87] };
            TextureFormat format;
            if (fourCC.SequenceEqual(new byte[] { (byte)'D', (byte)'X', (byte)'T', (byte)'1' })) {
                format = TextureFormat.DXT1;
            } else if (fourCC.SequenceEqual(new byte[] { (byte)'D', (byte)'X', (byte)'T', (byte)'5' })) {
                format = TextureFormat.DXT5;
            } else {
                throw new Exception("Invalid TextureFormat. Only DXT1 and DXT5 formats are supported by this method.");
            }

            // Reads two little-endian bytes for each dimension: byte 12 = 0 and byte 13 = 4 give
            // height 4*256+0 = 1024, and higher bytes of the fields are ignored.
            int height = ddsBytes[13] * 256 + ddsBytes[12];
            int width = ddsBytes[17] * 256 + ddsBytes[16];

            // Everything after the fixed header is handed to the texture as compressed pixel data,
            // with no mipmaps.
            byte[] textureData = new byte[ddsBytes.Length - DDS_HEADER_SIZE];
            Buffer.BlockCopy(ddsBytes, DDS_HEADER_SIZE, textureData, 0, ddsBytes.Length - DDS_HEADER_SIZE);

            Texture2D texture = new Texture2D(width, height, format, false);
            texture.LoadRawTextureData(textureData);
            texture.Apply();
            return texture;
        }

        private class TextureLoadRequest {
            public TextureLoaded callback;
            public LoadFailed error;
            public RawDataLoadRequest loadRequest;

            public TextureLoadRequest(TextureLoaded callback, LoadFailed error, RawDataLoadRequest loadRequest) {
                this.callback = callback;
                this.error = error;
                this.loadRequest = loadRequest;
            }
        }

        public enum LoadingMethod {
            File = 0,
            WWW = 1,
            WebRequest = 2
        }
    }
}
