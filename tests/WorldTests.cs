using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BattleTech.Network;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        public WorldTests() => EngineLoop.Reset();

        static string FreeLoopbackPrefix()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // Runs src's request routine as a coroutine through the frame loop until its callback fires (at most 10 s).
        static (UnityWebRequest req, bool ok) Fetch(string url, int timeout)
        {
            (UnityWebRequest, bool)? result = null;
            CoroutineRunner.GetNewCoroutineRunner("web").StartCoroutine(
                NetworkUtilities.UnityWebRequestRoutine(UnityWebRequest.Get(url), timeout, (r, ok) => result = (r, ok)));
            var clock = Stopwatch.StartNew();
            while (result == null && clock.Elapsed.TotalSeconds < 10) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(5); }
            Assert.True(result.HasValue, "the request routine never called back");
            return result.Value;
        }

        [Fact]
        public void RequestRoutineDeliversTheLoopbackListenersAnswer()
        {
            string prefix = FreeLoopbackPrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var served = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    var body = Encoding.UTF8.GetBytes("pong " + ctx.Request.Url.AbsolutePath);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                var (req, ok) = Fetch(prefix + "ping", 5);

                Assert.True(ok);
                Assert.Equal(200, req.responseCode);
                Assert.Equal("pong /ping", req.downloadHandler.text);
                Assert.True(served.Wait(1000));
                listener.Stop();
            }
        }

        [Fact]
        public void RequestRoutineFailsOnlyOnNetworkErrorsAndAbortsAtItsTimeout()
        {
            string prefix = FreeLoopbackPrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                Task.Run(() => { var ctx = listener.GetContext(); ctx.Response.StatusCode = 404; ctx.Response.Close(); });
                var (missing, missingOk) = Fetch(prefix + "missing", 5);
                Assert.True(missingOk);
                Assert.Equal(404, missing.responseCode);

                // Nobody answers the second request: the routine aborts it after 1 s and reports failure.
                var clock = Stopwatch.StartNew();
                var (silent, silentOk) = Fetch(prefix + "silent", 1);
                Assert.False(silentOk);
                Assert.True(silent.isNetworkError);
                Assert.InRange(clock.Elapsed.TotalSeconds, 0.9, 8);
                listener.Stop();
            }

            var (closed, closedOk) = Fetch(prefix + "closed", 5);
            Assert.False(closedOk);
            Assert.True(closed.isNetworkError);
        }

        static DestructibleObject Piece(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false); // set up as a baked scene piece before it wakes
            go.AddComponent<MeshRenderer>();
            var piece = go.AddComponent<DestructibleObject>();
            piece.sceneInstancesBaked = true;
            piece.destructType = DestructibleObject.DestructType.flimsyChild;
            piece.rb = go.AddComponent<Rigidbody>();
            piece.rb.isKinematic = true;
            piece.dependentPersistentFX = new System.Collections.Generic.List<GameObject>();
            go.SetActive(true);
            return piece;
        }

        [Fact]
        public void HitStructurePieceKnocksOverItsDependentsThenBothFadeAwayOverFrames()
        {
            var wall = Piece("wall");
            var sign = Piece("sign");
            wall.dependentFlimsies = new[] { sign };
            EngineLoop.RunFrame();

            wall.TakeDamage(wall.transform.position, Vector3.down, 1000f);

            foreach (var p in new[] { wall, sign })
            {
                Assert.True(p.isCollapsed);
                Assert.False(p.rb.isKinematic);
                Assert.Equal(LayerMask.NameToLayer("VFXPhysicsActive"), p.gameObject.layer);
            }
            Assert.Empty(wall.dependentFlimsies);

            EngineLoop.RunFrames((int)(14f / EngineLoop.FrameTime));
            Assert.True(wall.gameObject.activeSelf && wall.GetComponent<MeshRenderer>().enabled);
            EngineLoop.RunFrames((int)(6f / EngineLoop.FrameTime));
            Assert.False(wall.gameObject.activeSelf);
            Assert.False(sign.gameObject.activeSelf);
            Assert.False(sign.GetComponent<MeshRenderer>().enabled);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void LoosePieceToldToCollapseIsKnockedOverOnce()
        {
            var sign = Piece("sign");
            EngineLoop.RunFrame();

            sign.Collapse(Vector3.forward, 10f);
            sign.rb.isKinematic = true;
            sign.Collapse(Vector3.forward, 10f);

            Assert.True(sign.isCollapsed);
            Assert.True(sign.rb.isKinematic);
            Assert.Equal(LayerMask.NameToLayer("VFXPhysicsActive"), sign.gameObject.layer);
        }

        [Fact]
        public void DisablerHidesWhatItHoldsOnF9AndShowsItAgainOnTheNextPress()
        {
            var overlay = new GameObject("Overlay");
            var panel = new GameObject("Panel");
            panel.transform.SetParent(overlay.transform);
            overlay.AddComponent<Disabler>();
            EngineLoop.RunFrame();

            Input.PressKey(KeyCode.F9);
            EngineLoop.RunFrame();
            Assert.False(panel.activeInHierarchy);

            Input.PressKey(KeyCode.F9);
            EngineLoop.RunFrame();
            Assert.True(panel.activeInHierarchy);
        }

        [Fact]
        public void PeriodicSpawnerOfAPrefabWithoutParticlesRunsItsFramesWithoutErrors()
        {
            var prefab = new GameObject("puff");
            var spawnerObject = new GameObject("spawner");
            spawnerObject.SetActive(false);
            var spawner = spawnerObject.AddComponent<PeriodicFxSpawner>();
            spawner.vfxPrefab = prefab;
            spawner.period = 1f;
            spawnerObject.SetActive(true);

            EngineLoop.RunFrames(3);

            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
