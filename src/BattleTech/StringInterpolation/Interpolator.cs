/*
 * Expands brace placeholders in game text by resolving dotted paths against a GameContext.
 * Interpolate optionally translates the template, then repeatedly takes the first {…} expression,
 * passes its inner text to LookupStringFromContextAndMaybeLocalize, and splices the result back
 * in. That lookup takes the head segment from the context, directly or through square-bracket
 * indexing, and walks the rest with GetObjectByStringFromObject. That method recurses segment by
 * segment through the reflection cache, bracket indexers and a few built-in case helpers. A '?' in
 * the path switches to a choice among literal texts keyed by the resolved value.
 */
using BattleTech;
using BattleTech.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZENVORIA.Data;
using ZENVORIA.Reflection;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech.StringInterpolation
{
    [ScriptBinding("INTERP")]
    public static class Interpolator {
        private const string OPEN_SQUARE_BRACKET  = "[";
        private const string CLOSE_SQUARE_BRACKET = "]";

        /// <summary>
        /// Resolves the part of a placeholder after its context key against obj. A '?' anywhere in
        /// expr selects the choice syntax, whose chosen text is not translated afterwards.
        /// Otherwise the path is resolved and converted with ToString, and translation stays
        /// allowed. On this path, failures come back as 'ERROR: ...' strings rather than
        /// exceptions, so one bad placeholder shows up in the output instead of aborting
        /// Interpolate.
        /// </summary>
        private static string LookupStringFromObjectAndMaybeDispatch(object obj, string expr,
            out bool dispatchLocalize) {
            if (expr.IndexOf('?') != -1) {
                dispatchLocalize = false;
                return GetStringFromObjectDispatch(obj, expr);
            }

            dispatchLocalize = true;

            object target = null;
            try {
                target = GetObjectByStringFromObject(expr, obj);
                if (target != null) {
                    return target.ToString();
                }

                return string.Format("ERROR: can not resolve '{0}' on {1}. Null value.", expr, obj);
            }
            catch (Exception ex) {
                return string.Format("ERROR: resolving '{0}' on {1}. {2}", expr, obj, ex.Message);
            }
        }

        /// <summary>
        /// Handles the choice syntax 'Path?Key:text|Key:text|...'. For
        /// 'Gender?Male:he|Female:she|Default:they', 'Gender' is resolved on obj; if its ToString
        /// is 'Female', entries are scanned in order and 'she' is returned. A 'Default' entry
        /// matches any value, so it must come last or it hides the entries after it. Keys are
        /// trimmed but texts are not.
        /// </summary>
        private static string GetStringFromObjectDispatch(object obj, string expr) {
            int p = expr.IndexOf('?');

            string genderExpr     = expr.Substring(0, p);
            string substitutions  = expr.Substring(p + 1).Trim();
            List<KeyValuePair<string, string>> subExprs = new List<KeyValuePair<string, string>>();
            // Entries split on '|' and each key ends at its first ':', so texts may contain ':'
            // but not '|'. Because Interpolate's pattern stops at the first '}', a text written
            // inside a template placeholder cannot contain '}'.
            string[] values       = substitutions.Split('|');
            for (int i = 0; i < values.Length; i++) {
                int sep        = values[i].IndexOf(':');
                string key    = values[i].Substring(0, sep).Trim();
                string subExpr = values[i].Substring(sep + 1);
                subExprs.Add(new KeyValuePair<string, string>(key, subExpr));
            }

            object target = null;
            try {
                target = GetObjectByStringFromObject(genderExpr, obj);
            }
            catch (Exception ex) {
                return string.Format("ERROR: resolving '{0}' on {1}\n{2}", expr, obj, ex);
            }

            if (target == null) {
                return string.Format("ERROR: can't resolve '{0}' on {1}. Null value.", genderExpr, obj);
            }
            var gender = target.ToString();
            for (int i = 0; i < subExprs.Count; i++) {
                if (gender == subExprs[i].Key || subExprs[i].Key == "Default") {
                    return subExprs[i].Value;
                }
            }

            // Reached only when no key equals the value and there is no Default entry.
            return string.Format("ERROR: Could not resolve '{0}'", expr);
        }

        /// <summary>
        /// Turns one placeholder body such as 'KEY.Path.To.Value' into text: everything before the
        /// first '.' is the context key and everything after it is walked on the found object. A
        /// body with no '.' or a leading '.', or a key that resolves to null, yields the literal
        /// 'ERROR'. The result is translated through Localize.Strings.T unless localize is false,
        /// the key has the 'L*' prefix, the path is exactly FirstName, LastName or Callsign, or the
        /// choice syntax was used.
        /// </summary>
        private static string LookupStringFromContextAndMaybeLocalize(string expression, GameContext context,
            bool localize = true) {
            string result     = "ERROR";
            int    splitIndex = expression.IndexOf('.');
            if (splitIndex > 0) {
                string key    = expression.Substring(0, splitIndex);
                string suffix = expression.Substring(splitIndex + 1, expression.Length - (splitIndex + 1));

                // '{L*KEY.Name}' looks up KEY with the prefix removed and inserts the value
                // untranslated.
                if (key.StartsWith("L*")) {
                    localize = false;
                    key      = key.Substring(2);
                }
                else if (suffix == "FirstName" || suffix == "LastName" || suffix == "Callsign") {
                    localize = false;
                }


                // key holds no '.', so this resolves only the context object, possibly indexed by
                // brackets.
                object value = LookupObjectByStringFromContext(key, context);
                if (value == null) {
                    return result;
                }

                string exprForObject   = expression.Substring(splitIndex + 1);
                bool   localizeAllowed = true;
                string objectLookup    = LookupStringFromObjectAndMaybeDispatch(value, exprForObject, out localizeAllowed);
                localize &= localizeAllowed;
                if (!localize) {
                    return objectLookup;
                }

                return Localize.Strings.T(objectLookup);
            }

            return result;
        }

        /// <summary>
        /// Null or empty templates give an empty string. Placeholders are matched by re, so
        /// '{0}'-style format slots are left alone. Each pass replaces only the first match and
        /// then rescans the whole result, so a replacement that itself contains a placeholder is
        /// expanded too. The loop ends only when no match remains.
        /// </summary>
        public static string Interpolate(this string template, GameContext context, bool localize = true) {
            if (string.IsNullOrEmpty(template)) {
                return string.Empty;
            }

            string result = localize ? Localize.Strings.T(template) : template;

            MatchCollection matches = re.Matches(result);
            if (matches.Count > 0) {
                EditorLogMessage(string.Format("Interpolate Template: [{0}]", template));
            }

            while (matches.Count > 0) {
                Match selectedMatch = matches[0];

                string selectedMatchCapture = selectedMatch.Value;
                string selectedMatchString  = null;
                // The pattern needs '{', one non-digit character and '}', so every match has at
                // least three characters and this branch always runs; trimming lets '{ KEY.Name }'
                // resolve as 'KEY.Name'.
                if (selectedMatchCapture.Length > 2) {
                    selectedMatchString = selectedMatchCapture.Substring(1, selectedMatchCapture.Length - 2)
                        .Trim();
                }

                var selectedMatchIndex  = selectedMatch.Index;
                var selectedMatchLength = selectedMatch.Length;

                var replacement =
                    LookupStringFromContextAndMaybeLocalize(selectedMatchString, context, localize);

                EditorLogMessage(
                    string.Format("Interpolate value: [{0}] replacement: [{1}]", selectedMatchCapture, replacement));
                // Remove then Insert at the match index replaces exactly the matched span: 'Hi
                // {A.B}!' with replacement 'X' becomes 'Hi X!'.
                result = result.Remove(selectedMatchIndex, selectedMatchLength).Insert(selectedMatchIndex,
                    replacement);

                matches = re.Matches(result);
            }

            return result;
        }

        static int EditorLogMessage(string message) {
            if (message != null) {
                return message.Length;
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// Resolves 'BASE.rest': BASE comes from the context, or from bracket indexing when it has
        /// the 'NAME[key]' form, and rest is walked with GetObjectByStringFromObject. A query
        /// without '.' returns the base object itself. An exception while walking rest is swallowed
        /// and yields null.
        /// </summary>
        public static object LookupObjectByStringFromContext(string query, GameContext context) {
            int p           = query.IndexOf('.');
            string baseName = query;
            string expr     = null;
            if (p >= 0) {
                baseName = query.Substring(0, p);
                expr     = query.Substring(p + 1);
            }

            object result = null;
            if (BaseNameHasExpandableSquareBrackets(baseName)) {
                result = GetObjectByStringWithSquareBracketsFromContext(baseName, context);
            }
            else {
                result = context.GetObject(baseName);
            }

            if (result == null || expr == null) {
                return result;
            }

            object finalValue = null;
            try {
                finalValue = GetObjectByStringFromObject(expr, result);
            }
            catch (Exception) {
            }

            return finalValue;
        }

        /// <summary>
        /// Walks a dotted path on obj. The segment before the first '.' is resolved, by bracket
        /// indexing if it has the NAME[key] form, and the remainder is resolved recursively on that
        /// result. A single segment is tried through the reflection cache's Get, then its Invoke,
        /// then the built-in case helpers, which act on obj itself. Every failure is logged and
        /// thrown as InvalidOperationException.
        /// </summary>
        private static object GetObjectByStringFromObject(string expr, object obj) {
            if (string.IsNullOrEmpty(expr)) {
                string error = "[GetObjectByStringFromObject] null or empty expr.";
                Debug.LogError(error);

                throw new InvalidOperationException(error);
            }

            int p = expr.IndexOf('.');
            if (p != -1) {
                string midQuery   = expr.Substring(0, p);
                object midTarget = null;
                if (BaseNameHasExpandableSquareBrackets(midQuery)) {
                    midTarget = GetObjectByStringWithSquareBracketsFromObject(midQuery, obj);
                }
                else {
                    midTarget = GetObjectByStringFromObject(midQuery, obj);
                }

                // A null in the middle of the path is an error, while a null last segment is
                // returned as null.
                if (midTarget == null) {
                    string error = string.Format(
                        "Mid-interpolation null value on object {0} with expr '{1}')",
                        obj.ToString(), expr);

                    Debug.LogError(error);

                    throw new InvalidOperationException(error);
                }

                return GetObjectByStringFromObject(expr.Substring(p + 1), midTarget);
            }

            if (BaseNameHasExpandableSquareBrackets(expr)) {
                return GetObjectByStringWithSquareBracketsFromObject(expr, obj);
            }

            Type type = obj.GetType();
            object result;

            if (reflectionCache.Get(type, expr, obj, out result)) {
                return result;
            }

            if (reflectionCache.Invoke(type, expr, obj, out result)) {
                return result;
            }

            if (reflectionCache.Invoke(type, expr, obj, out result)) {
                return result;
            }

            // Reached only when the reflection cache finds nothing, so 'Name.TitleCase' first
            // resolves Name to a string and then calls TitleCase with that string as obj.
            StaticMethodInvoker methodInvoker = new StaticMethodInvoker();
            if (methodInvoker.HasMethodNamed(expr)) {
                return methodInvoker.Invoke(expr, obj);
            }
            string lastError = string.Format("[GetObjectByStringFromObject] failed to find object with object {0} and expression '{1}'", obj.ToString(), expr);
            Debug.LogError(lastError);

            throw new InvalidOperationException(lastError);
        }

        /// <summary>
        /// Matches an identifier followed by one bracketed key, e.g. 'Items[3]' with groups 'Items'
        /// and '3'. The key may not contain brackets or commas.
        /// </summary>
        static Regex squareBracketRegex =
            new Regex(string.Format(@"(\w+)\{0}([^\{0}\{1}\,]+)\{1}", OPEN_SQUARE_BRACKET, CLOSE_SQUARE_BRACKET));

        /// <summary>
        /// True only when the pattern occurs exactly once, starting at index 0. 'Items[3]' and
        /// 'Items[3][4]' qualify, because the second bracket has no identifier and is not a second
        /// match. 'x[1]y[2]' has two matches and ' Items[3]' starts late, so both fall back to
        /// plain lookup.
        /// </summary>
        private static bool BaseNameHasExpandableSquareBrackets(string baseName) {
            var matches = squareBracketRegex.Matches(baseName);
            if (matches.Count != 1) {
                return false;
            }

            return matches[0].Groups[0].Index == 0;
        }

        /// <summary>
        /// Resolves a context key written as 'NAME[k1][k2]...': NAME comes from the context, then
        /// each bracket key indexes the previous result in turn through
        /// GetObjectFromSquareBrackets. Each consumed piece is cut out of remainingExpression,
        /// which must be empty at the end.
        /// </summary>
        private static object GetObjectByStringWithSquareBracketsFromContext(string expr, GameContext context) {
            Match match = squareBracketRegex.Match(expr);

            object currentObject = null;
            string remainingExpression = expr;

            GroupCollection groups                 = match.Groups;
            Group           fullMatch              = groups[0];
            Group           identifierMatch        = groups[1];
            Group           bracketParameterString = groups[2];

            string identifier     = identifierMatch.Value;
            string bracketContent = bracketParameterString.Value;

            // The first match starts at index 0, so removing it leaves only what follows, e.g.
            // '[k2]' from 'NAME[k1][k2]'.
            remainingExpression = remainingExpression.Remove(fullMatch.Index, fullMatch.Length);

            // messy, but we can't use GetObjectByStringFromObject because this object isn't in
            // GameContext with our current paradigm.  We could do it, but it would tightly couple
            // Interpolator to GameContext.
            currentObject = LookupObjectByStringFromContext(identifier, context);
            currentObject = GetObjectFromSquareBrackets(currentObject, bracketContent);

            // This pattern is not anchored and also finds brackets after stray text: in
            // 'NAME[1]-[2]' the '[2]' is consumed and '-' is left.
            match = subsequentSquareBracketRegex.Match(remainingExpression);
            while (match.Success) {
                groups                 = match.Groups;
                fullMatch              = groups[0];
                bracketContent = groups[1].Value;

                remainingExpression = remainingExpression.Remove(fullMatch.Index, fullMatch.Length);

                currentObject = GetObjectFromSquareBrackets(currentObject, bracketContent);
                match = subsequentSquareBracketRegex.Match(remainingExpression);
            }

            // Leftover text, such as '-' above or 'z' from 'NAME[1]z', makes the whole expression
            // fail.
            if (remainingExpression.Length != 0) {
                string error = string.Format(
                    "[GetObjectByStringWithSquareBracketsFromObject] failed to process expr '{0}'. Stuck on '{1}'",
                    expr, remainingExpression);
                Debug.LogError(error);
                throw new InvalidOperationException(error);
            }

            return currentObject;
        }

        /// <summary>
        /// Same procedure as the context version, except that the identifier is resolved as a
        /// member path on startingObject.
        /// </summary>
        private static object GetObjectByStringWithSquareBracketsFromObject(string expr, object startingObject) {
            Match match = squareBracketRegex.Match(expr);

            object currentObject       = null;
            string remainingExpression = expr;

            GroupCollection groups                 = match.Groups;
            Group           fullMatch              = groups[0];
            Group           identifierMatch        = groups[1];
            Group           bracketParameterString = groups[2];

            string identifier     = identifierMatch.Value;
            string bracketContent = bracketParameterString.Value;

            remainingExpression = remainingExpression.Remove(fullMatch.Index, fullMatch.Length);

            currentObject = GetObjectByStringFromObject(identifier, startingObject);
            currentObject = GetObjectFromSquareBrackets(currentObject, bracketContent);

            match = subsequentSquareBracketRegex.Match(remainingExpression);
            while (match.Success) {
                groups                 = match.Groups;
                fullMatch              = groups[0];
                bracketContent = groups[1].Value;

                remainingExpression = remainingExpression.Remove(fullMatch.Index, fullMatch.Length);

                currentObject = GetObjectFromSquareBrackets(currentObject, bracketContent);
                match = subsequentSquareBracketRegex.Match(remainingExpression);
            }

            if (remainingExpression.Length != 0) {
                string error = string.Format(
                    "[GetObjectByStringWithSquareBracketsFromObject] failed to process expr '{0}'. Stuck on '{1}'",
                    expr, remainingExpression);
                Debug.LogError(error);
                throw new InvalidOperationException(error);
            }

            return currentObject;
        }

        /// <summary>
        /// Matches one bracketed key with no identifier; it is used for the second and later keys
        /// in a chain.
        /// </summary>
        static Regex subsequentSquareBracketRegex =
            new Regex(string.Format(@"\{0}([^\{0}\{1}\,]+)\{1}", OPEN_SQUARE_BRACKET, CLOSE_SQUARE_BRACKET));

        /// <summary>
        /// Indexes currentObject with the text of one bracket key, converted to the container's key
        /// type with Convert.ChangeType, so '3' becomes int 3 for a dictionary keyed by int.
        /// Generic dictionaries, tag tooltip fetchers and IDataItemStore&lt;,&gt; implementers are
        /// handled. Any other type, a failed conversion, or a null from the dictionary or store
        /// path is logged and thrown as InvalidOperationException.
        /// </summary>
        private static object GetObjectFromSquareBrackets(object currentObject, string bracketParameterString) {
            object result = null;

            if (currentObject == null) {
                string error = string.Format(
                    "[GetObjectFromSquareBrackets] no object provided to expand '[{0}]'", bracketParameterString);
                Debug.LogError(error);
                throw new InvalidOperationException(error);
            }

            if (currentObject is IDictionary) {
                try {
                    IDictionary iDictionary   = (IDictionary) currentObject;
                    // The key type is read from the concrete type's first generic argument, so a
                    // type that is not itself generic fails here and lands in the catch.
                    Type        targetType    = iDictionary.GetType().GetGenericArguments()[0];
                    object      typedParameter = Convert.ChangeType(bracketParameterString, targetType);
                    // For a Dictionary<TKey,TValue>, the non-generic indexer returns null for a
                    // missing key, which the final null check turns into an error.
                    result = iDictionary[typedParameter];
                }
                catch (Exception ex) {
                    string error = $"[GetObjectFromSquareBrackets] IDictionary failure: {ex}";
                    Debug.LogError(error);
                    throw new InvalidOperationException(error);
                }
            }
            else if (currentObject is IToolTipStructFetcher<TagDataStruct>) {
                // this is sort of jenky because we will never get tags that aren't "tracked", even though the
                // value might exist, so another tooltip might be trying to display something you don't have.
                // We pass "EnableNonTrackedTagsVisible" to allow tags to be processed for debug-only tooltips

                try {
                    // This path returns directly and skips the final null check, so a null item is
                    // passed back to the caller.
                    return ((IToolTipStructFetcher<TagDataStruct>) currentObject).GetItem(bracketParameterString,
                        DebugBridge.EnableNonTrackedTagsVisible);
                }
                catch (Exception ex) {
                    string error = $"[GetObjectFromSquareBrackets] IToolTipStructFetcher<TagDataStruct> failure: {ex}";
                    Debug.LogError(error);
                    throw new InvalidOperationException(error);
                }
            }
            else {
                try {
                    Type classType = currentObject.GetType();

                    foreach (Type iface in classType.GetInterfaces()) {
                        if (!iface.IsGenericType ||
                            iface.GetGenericTypeDefinition() != typeof(IDataItemStore<,>)) {
                            continue;
                        }

                        Type targetType       = iface.GetGenericArguments()[0];
                        var  typedArgument    = Convert.ChangeType(bracketParameterString, targetType);

                        // Get is looked up by name, so the class needs exactly one public method
                        // called Get; an overload makes GetMethod ambiguous, and the catch
                        // rethrows.
                        result = classType.GetMethod("Get").Invoke(currentObject, new[] {typedArgument});
                        break;
                    }
                }
                catch (Exception ex) {
                    string error = $"[GetObjectFromSquareBrackets] IDataItemStore failure: {ex}";
                    Debug.LogError(error);
                    throw new InvalidOperationException(error);
                }
            }

            if (result == null) {
                string error = string.Format(
                    "[GetObjectFromSquareBrackets] Unable to get value from {0}[{1}]",
                    currentObject.ToString(), bracketParameterString);
                Debug.LogError(error);
                throw new InvalidOperationException(error);
            }

            return result;
        }

        /// <summary>
        /// Maps helper names that a path segment can use after a string value, e.g.
        /// 'Name.UpperCase'. A non-string input yields null.
        /// </summary>
        private class StaticMethodInvoker
        {
            private Dictionary<string, Func<object, object>> methodDict;

            public StaticMethodInvoker()
            {
                methodDict = new Dictionary<string, Func<object, object>>();

                methodDict["UpperCase"] = UpperCase;
                methodDict["LowerCase"] = LowerCase;
                methodDict["TitleCase"] = TitleCase;
            }

            public bool HasMethodNamed(string methodName)
            {
                return methodDict.ContainsKey(methodName);
            }

            public object Invoke(string methodName, object obj)
            {
                return methodDict[methodName].Invoke(obj);
            }

            /// <summary>
            /// Changes only the first character, using the current thread's culture: 'the locals'
            /// becomes 'The locals'.
            /// </summary>
            private object UpperCase(object s)
            {
                string stringObj = s as string;
                if (stringObj == null)
                {
                    return null;
                }

                TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
                string firstChar = stringObj.Substring(0, 1);
                string rest = stringObj.Substring(1);
                firstChar = textInfo.ToUpper(firstChar);

                return firstChar + rest;
            }

            /// <summary>
            /// Lowers only the first character: 'The Locals' becomes 'the Locals'.
            /// </summary>
            private object LowerCase(object s)
            {
                string stringObj = s as string;
                if (stringObj == null)
                {
                    return null;
                }

                TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
                string firstChar = stringObj.Substring(0, 1);
                string rest = stringObj.Substring(1);
                firstChar = textInfo.ToLower(firstChar);

                return firstChar + rest;
            }

            private object TitleCase(object s)
            {
                string stringObj = s as string;
                if (stringObj == null)
                {
                    return null;
                }

                // Capitalizes each word under the current culture: 'the locals' becomes 'The
                // Locals'.
                return Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(stringObj);
            }
        }


        private static ReflectionCache reflectionCache = ReflectionCache.Instance;

        /// <summary>
        /// Matches '{', one non-digit character, then the shortest run up to the next '}'. Because
        /// the match is lazy, a placeholder ends at its first '}'; the non-digit rule leaves '{0}'
        /// format slots for string.Format.
        /// </summary>
        private static Regex re = new Regex($@"\{{\D.*?\}}");


        /// <summary>
        /// Interpolates the same localized template with three TargetMechWarrior entries of
        /// different gender and logs each result, exercising the choice path.
        /// </summary>
        [ScriptBinding("", "testBeerCanInterpolation")]
        public static void TestBeerCanInterpolation() {
            Debug.Log("Testing Beer Can");
            var template = Localization.LocalizeKey("MSG_007316");

            GameContext context = new GameContext();
            TestMechWarrior manly = new TestMechWarrior("Manly", Gender.Male);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, manly);

            string result = Interpolate(template, context);
            Debug.Log("Result 1: " + result);

            TestMechWarrior lady = new TestMechWarrior("Lady", Gender.Female);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, lady);

            result = Interpolate(template, context);
            Debug.Log("Result 2: " + result);

            TestMechWarrior bot = new TestMechWarrior("Androbot", Gender.NonBinary);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, bot);

            result = Interpolate(template, context);
            Debug.Log("Result 3: " + result);
        }
        
        [ScriptBinding("", "testAwake")]
        public static void TestAwake() {
            Debug.Log("Testing Awake");
            var template = Localization.LocalizeKey("MSG_007317");

            GameContext context = new GameContext();
            TestMechWarrior manly = new TestMechWarrior("Manly", Gender.Male);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, manly);

            string result = Interpolate(template, context);
            Debug.Log("Result 1: " + result);

            TestMechWarrior lady = new TestMechWarrior("Lady", Gender.Female);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, lady);

            result = Interpolate(template, context);
            Debug.Log("Result 2: " + result);

            TestMechWarrior bot = new TestMechWarrior("Androbot", Gender.NonBinary);
            context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, bot);

            result = Interpolate(template, context);
            Debug.Log("Result 3: " + result);
        }
        
        
        /// <summary>
        /// Exercises the case helpers on an employer name; each result still goes through
        /// Localize.Strings.T, since 'Name.TitleCase' is not an exempt path.
        /// </summary>
        [ScriptBinding("", "testTitleCase")]
        public static void TestTitleCase() {
            Debug.Log("Testing Title Case");
            GameContext context = new GameContext();
            TestEmployer employer = new TestEmployer("the locals");
            context.SetObject(GameContextObjectTagEnum.TeamEmployer, employer);

            var template = "{TEAM_EMP.Name.TitleCase} is title case!";
            string result = Interpolate(template, context);
            Debug.Log("Result 1 : " + result);

            result = Interpolate("{TEAM_EMP.Name.UpperCase} is upper case!", context);
            Debug.Log("Result 2 : " + result);

            result = Interpolate("{TEAM_EMP.Name.LowerCase} is lower case!", context);
            Debug.Log("Result 3 : " + result);
        }
        
        /// <summary>
        /// Holds a public Callsign and Gender. Subj and Subj_C return a fixed string per gender,
        /// which is translated like any other non-exempt value when a placeholder path ends in
        /// them.
        /// </summary>
        private class TestMechWarrior
        {
            public TestMechWarrior(string Callsign, Gender gender)
            {
                this.Callsign = Callsign;
                this.Gender = gender;
            }

            public string Subj()
            {
                switch (Gender)
                {
                    case Gender.Male:
                        return "MSG_0029";
                    case Gender.Female:
                        return "MSG_0030";
                    case Gender.NonBinary:
                        return "MSG_0031";
                    case Gender.None:
                        return "MSG_0035";
                    default:
                        return "UNKNOWN SUBJ";
                }
            }

            public string Subj_C()
            {
                switch (Gender)
                {
                    case Gender.Male:
                        return "MSG_0032";
                    case Gender.Female:
                        return "MSG_0033";
                    case Gender.NonBinary:
                        return "MSG_0034";
                    case Gender.None:
                        return "MSG_0036";
                    default:
                        return "UNKNOWN SUBJ_C";
                }
            }

            public string Callsign;
            public Gender Gender;
        }
        
        /// <summary>
        /// Its Name property is the value the case helpers act on in TestTitleCase.
        /// </summary>
        private class TestEmployer
        {
            public TestEmployer(string name)
            {
                Name = name;
            }

            public string Name { get; set; }
        }
    }
} 
