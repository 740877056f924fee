using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartupTests
    {
        public StartupTests() => EngineLoop.Reset();

        static void SetField(object target, string name, object value) =>
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        [Fact]
        public void ActivateAfterInitBringsUpItsSetOnTheFirstUpdateAndRemovesItself()
        {
            var game = new GameObject("Game");
            game.SetActive(false);
            var gate = new GameObject("Gate").AddComponent<ActivateAfterInit>();
            SetField(gate, "activateAfter", ActivateAfterInit.ActivateAfter.FirstUpdate);
            SetField(gate, "activationSet", new[] { game });

            Assert.False(game.activeSelf);
            EngineLoop.RunFrame();

            Assert.True(game.activeSelf);
            EngineLoop.RunFrame();
            Assert.Null(gate.GetComponent<ActivateAfterInit>());
        }

        static IEnumerator CountAfterWait(int[] counter)
        {
            yield return new WaitForSeconds(0.1f);
            counter[0]++;
        }

        [Fact]
        public void CoroutineRunnerKeptAcrossSceneLoadsOnlyWhenAsked()
        {
            var kept = CoroutineRunner.GetNewCoroutineRunner("kept", dontDestroyOnLoad: true);
            var dropped = CoroutineRunner.GetNewCoroutineRunner("dropped");
            int[] keptCount = { 0 }, droppedCount = { 0 };
            kept.StartCoroutine(CountAfterWait(keptCount));
            dropped.StartCoroutine(CountAfterWait(droppedCount));

            SceneManager.LoadScene("MainMenu");
            EngineLoop.RunFrames(30);

            Assert.True(kept != null);
            Assert.True(dropped == null);
            Assert.Equal(1, keptCount[0]);
            Assert.Equal(0, droppedCount[0]);
        }
    }
}
