/*
 * Extends Text so that each appended template is translated, run through Interpolate with a
 * GameContext and then formatted, and keeps the rendered string until something changes. Every
 * mutator clears cachedResult. Each instance also subscribes to OnLanguageChanged in Init, so a
 * language switch clears it as well, and the next ToString rebuilds from m_parts.
 */
using System;
using System.Text;
using BattleTech;
using BattleTech.StringInterpolation;
using UnityEngine;

namespace Localize
{
    /// <summary>
    /// Variant to Localize.Text that interpolates and caches localized/cached text. Will only be recalculated on language change.
    /// </summary>
    public class InterpolatedText : Localize.Text
    {
        private GameContext gameContext;
        private string cachedResult;

        public InterpolatedText(GameContext context)
        {
            Init(context);
        }

        /// <summary>
        /// The base constructor calls Append, which dispatches to the override here, so the
        /// template becomes an InterpolatedAppendPart even though gameContext is set only
        /// afterwards, in Init.
        /// </summary>
        public InterpolatedText(string template, GameContext context) : base(template)
        {
            Init(context);
        }

        public InterpolatedText(string template, GameContext context, params object[] args) : base(template, args)
        {
            Init(context);
        }

        void Init(GameContext context)
        {
            gameContext = context;
            ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.MessageCenter.
                AddSubscriber(MessageCenterMessageType.OnLanguageChanged, OnLanguageChanged);
        }

        ~InterpolatedText()
        {
            // Removes the same handler that Init registered, from a game that still runs (as the objective
            // overrides' finalizers do): reading Instance with none would make one on the finalizer thread.
            if (ZENVORIA.LazySingletonBehavior<UnityGameInstance>.HasInstance)
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.MessageCenter.
                    RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, OnLanguageChanged);
        }

        public override void Append(string text, params object[] args)
        {
            m_parts.Add(new InterpolatedAppendPart(text, args));
            cachedResult = null;
        }

        public override void AppendLine(string text, params object[] args)
        {
            // The base version calls Append twice, so both the line and its trailing newline
            // become InterpolatedAppendParts.
            base.AppendLine(text, args);
            cachedResult = null;
        }

        public override void Replace(string text, string replacement)
        {
            // The base method adds a ReplacePart straight to m_parts without going through Add, so
            // the cache is cleared here.
            base.Replace(text, replacement);
            cachedResult = null;
        }

        protected override void Add(Part part)
        {
            base.Add(part);
            cachedResult = null;
        }

        public override string ToString(bool localize = true)
        {
            // Outside play mode nothing is translated, matching Text.ToString.
            localize &= Application.isPlaying;

            // Once cached, the string is returned whatever localize is passed later, until a
            // mutation or a language change clears it.
            if (cachedResult == null)
            {
                bool cacheIt = true;

                var resultBuilder = new System.Text.StringBuilder();

                foreach (var part in m_parts)
                {
                    // Exact type match: only InterpolatedAppendParts receive the GameContext;
                    // ReplaceParts and nested Texts render through their own IntegrateWith.
                    if (part.GetType() == typeof(InterpolatedAppendPart))
                    {
                        (part as InterpolatedAppendPart).IntegrateWith(resultBuilder, gameContext, localize);
                    }
                    else
                    {
                        part.IntegrateWith(resultBuilder, localize);
                    }
                    
                }

                var result = resultBuilder.ToString();
                
                if (cacheIt)
                {
                    cachedResult = result;
                }
                
                return result;
            }

            return cachedResult;
        }

        void OnLanguageChanged(MessageCenterMessage msg)
        {
            cachedResult = null;
        }

        public class InterpolatedAppendPart : Localize.Text.AppendPart
        {
            public InterpolatedAppendPart(string text, object[] args) : base(text, args)
            {
            }
            
            public void IntegrateWith(System.Text.StringBuilder resultBuilder, GameContext gameContext, bool localize)
            {
                try
                {
                    var interpTemplate = localize ?
                        Localize.Strings.T(text).Interpolate(gameContext, localize) : text.Interpolate(gameContext, localize);

                    // Unlike AppendPart, string.Format runs even with no args, so a leftover "{0}"
                    // throws and "{{" becomes "{".
                    var resultStr = string.Format(interpTemplate, args);
                    
                    resultBuilder.Append(resultStr);
                }
                catch (FormatException fe)
                {
                    // On a format error this part adds nothing, and the rest of the text still
                    // renders.
                    Debug.LogError("FormatException caught trying to parse '" + text + "', # args: " + args.Length);
                    Debug.LogError(fe);
                    if (text.Contains("{"))
                        Debug.LogWarning("You should probably be using Localize.InterpolatedText for this.");
                }
            }
        }
    }
}
