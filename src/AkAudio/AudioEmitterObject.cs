using BattleTech;
using UnityEngine;

namespace AkAudio
{
    /// <summary>
    /// Sound emitter on the pooled emitter prefab: plays one event at a point in the world and, when the
    /// event ends, hands itself back to AudioEventManager and its GameObject back to the pool.
    /// </summary>
    public class AudioEmitterObject : MonoBehaviour
    {
        private AkGameObj audioObject;
        private bool persistentSound;
        private uint playingId;

        public bool IsPlaying
        {
            get { return playingId != 0; }
        }

        public void PostEvent<T>(T audioEventEnum, Vector3 worldPos, bool persistentSound) where T : struct, System.IConvertible
        {
            if (audioObject == null)
            {
                audioObject = GetComponent<AkGameObj>() ?? gameObject.AddComponent<AkGameObj>();
            }
            transform.position = worldPos;
            this.persistentSound = persistentSound;
            playingId = WwiseManager.PostEvent(audioEventEnum, audioObject, OnAudioEventEnd, null);
            if (playingId == 0)
            {
                // Nothing plays (no audio manager or an unknown event): give the emitter back at once.
                ReturnToPool();
            }
        }

        private void OnAudioEventEnd(object cookie, AkCallbackType type, object info)
        {
            if (type == AkCallbackType.AK_EndOfEvent)
            {
                ReturnToPool();
            }
        }

        private void ReturnToPool()
        {
            playingId = 0;
            AudioEventManager.PoolAudioEmitter(this, persistentSound);
            GameInstance game = UnityGameInstance.BattleTechGame;
            if (game != null && game.DataManager != null && AudioEventManager.AudioConstants != null)
            {
                game.DataManager.PoolGameObject(AudioEventManager.AudioConstants.audioEmitterPrefab, gameObject);
            }
        }
    }
}
