/*
 * Maps GameContextObjectTagEnum tags to arbitrary objects, filled through SetObject and read back
 * either by enum tag or by a designer string that a lookup table converts to a tag. Reading a
 * missing tag logs an error and returns null instead of throwing. Both the copy constructor and
 * MemberwiseCopyFrom send each entry through the virtual SetObject, so subclasses see every copied
 * object.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class GameContext
    {
        [NonSerialized, fastJSON.JsonIgnore]
        static readonly ILog logger = Logger.GetLogger("GameContext");

        Dictionary<GameContextObjectTagEnum, object> context;

        public GameContext()
        {
            context = new Dictionary<GameContextObjectTagEnum, object>();
        }

        public GameContext(GameContext context)
        {
            this.context = new Dictionary<GameContextObjectTagEnum, object>();
            MemberwiseCopyFrom(context);
        }

        public bool HasObject(GameContextObjectTagEnum objectTag)
        {
            // A tag that was set to null counts as absent here, while GetObject returns that null
            // without logging an error.
            object storedObject = null;
            context.TryGetValue(objectTag, out storedObject);
            return (storedObject != null);
        }

        public object GetObject(GameContextObjectTagEnum objectTag)
        {
            if (context.ContainsKey(objectTag))
            {
                return context[objectTag];
            }

            logger.LogError($"No object for TagEnum {objectTag} exists.");
            return null;
        }

        public object GetObject(string objectTagString)
        {
            object contextObject = null;
            GameContextObjectTagEnum objectTag = GameContextObjectTagEnum.None;
            // Only the upper-cased string is looked up, so "target" and "Target" both match a
            // "TARGET" key; a null string throws at ToUpper.
            if (!GameContextEnumTagToDesignerTag.designerToEnumMap.TryGetValue(objectTagString.ToUpper(), out objectTag))
            {
                logger.LogError($"Could not convert string '{objectTagString}' to ObjectTagEnum.");
                return contextObject;
            }

            contextObject = GetObject(objectTag);
            return contextObject;
        }

        public virtual void SetObject(GameContextObjectTagEnum objectTag, object obj)
        {
            context[objectTag] = obj;
        }

        public virtual void ClearObject(GameContextObjectTagEnum objectTag)
        {
            if (context.ContainsKey(objectTag))
                context.Remove(objectTag);
        }

        public virtual void ClearContext()
        {
            context.Clear();
        }

        public void MemberwiseCopyFrom(GameContext gameContext)
        {
            if (gameContext == null)
                return;

            // Existing tags are overwritten and other entries kept; only references are copied, so
            // both contexts share the same objects.
            foreach (GameContextObjectTagEnum keyTag in gameContext.context.Keys)
                SetObject(keyTag, gameContext.context[keyTag]);
        }
    }


}
