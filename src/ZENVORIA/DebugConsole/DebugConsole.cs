/*
 * Records log messages in a Unity in-game debug console, draws them in several window modes, and
 * sends typed command lines to a script engine. Messages arrive through LogMessage, either
 * directly, from the static Log helpers, or from Unity's log callback while capture is on; there
 * they are capped, counted by severity and later laid out and drawn by the nested Message class
 * during OnGUI. Key releases go to OnKeyUp, which walks a command history saved in PlayerPrefs and
 * passes the committed line to EvalInputString, while Update drives tab completion against the
 * engine's bindings and starts the dump coroutine. OnGUI first checks the unlock state, and
 * SetMode does nothing until debug commands are unlocked. SetScriptingEngine must run before
 * completion, auto-run commands or evaluation can work, because each of them dereferences the
 * engine. A dump writes the tail of Unity's own log, the console messages and a screenshot into a
 * dump folder, and can zip that folder and open it.
 */
#define ENABLE_SCRIPT_ENGINE
#define ENABLE_QUIT
#define ENABLE_LOAD_LEVEL
#define WANT_RUNTIME_REFLECTION

using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using UnityEngine;

    namespace ZENVORIA.DebugConsole
    {
      using Logging;
      using Scripting;
      using Scripting.Attributes;
      using Scripting.Reflection;
      using Util;

    [ScriptBinding( Name="console" )]
    public class DebugConsole : LazySingletonBehavior<DebugConsole> 
    {
      

      /// <summary>
      /// Channel name given to every message logged through the static Log helpers; the filtered
      /// views match their include and exclude patterns against this channel text.
      /// </summary>
      private const   string DebugConsoleChannel = "DebugConsole";

      /// <summary>
      /// Carries the console's own diagnostics through the logging layer instead of calling
      /// LogMessage directly.
      /// </summary>
      static readonly ILog logger = Logger.GetLogger( "DebugConsole" );

      #region COLORS + TEXT STYLES
      /// <summary>
      /// Built once, on the first OnGUI pass that gets past the hidden check, and static so
      /// Message.Layout and Message.Draw can read them; laying out a message before that pass would
      /// read a null style.
      /// </summary>
      private static GUIStyle _styleItemBox;
      private static GUIStyle _styleItemChannel;
      private static GUIStyle _styleItemMessage;
      #endregion

      #region THRESHOLDS

      // Specify what messages are recorded - default log only prints the kept messages
      public LogLevel     displayThreshold;
      /// <summary>
      /// LogMessage drops anything below recordThreshold outright, so raising it loses messages for
      /// good, while displayThreshold only hides stored messages in the unfiltered log window.
      /// </summary>
      public LogLevel     recordThreshold;

      #endregion

      #region WINDOW SIZING

      /// <summary>
      /// Horizontal offset in pixels from the left edge; the vertical offset is measured from the
      /// spot where the window would sit flush with the bottom of the screen, and OnGUI writes both
      /// back from the window position whenever the title is rebuilt.
      /// </summary>
      private float windowOffsetX = 0;
      private float windowOffsetY = 0;
      #endregion

      

      /// <summary>
      /// Set by Dump and consumed by _Dump on the next Update; DumpProcess clears it only when it
      /// finishes, so requests made during a running dump are absorbed into that dump.
      /// </summary>
      private bool        needsDump = false;
      /// <summary>
      /// Non-null while DumpProcess runs, which stops _Dump from starting a second copy.
      /// </summary>
      private Coroutine   dumpProcess = null;
      /// <summary>
      /// Read at the end of the dump coroutine to decide whether to zip and open the dump folder,
      /// then reset.
      /// </summary>
      private bool        zipAndOpen = false;

      /// <summary>
      /// Ties SetNextControlName in DrawInputBox to the focus checks in OnKeyUp and SetVisible; all
      /// of them must use this same name.
      /// </summary>
      private static string InputBoxName = "Console.InputBox";

      #region CONSOLE ATTRIBUTES

      /// <summary>
      /// Starts in Mini; Awake sets useGUILayout from this value before any SetMode call.
      /// </summary>
      public WindowMode       mode = WindowMode.Mini;

      /// <summary>
      /// A zero width or height means the window has never been placed, and OnGUI then computes its
      /// first position from the offsets.
      /// </summary>
      private Rect            windowRect = new Rect(0, 0, 0, 0);

      /// <summary>
      /// Fractions of the screen size; the width buttons in DrawInputRow keep the width between 0.3
      /// and 0.8.
      /// </summary>
      private float           windowWidthPercent  = 0.8f;
      private float           windowHeightPercent = 0.5f;

      /// <summary>
      /// A huge y starts the scroll view at the newest message.
      /// </summary>
      private Vector2         logScrollPos    = new Vector2(0, Single.MaxValue );
      /// <summary>
      /// True while the view sits at the bottom; LogMessage then re-pins the scroll position so new
      /// messages stay in view.
      /// </summary>
      private bool            logScrollLocked = true;


      /// <summary>
      /// Caps how many entries are loaded from PlayerPrefs and how far the list is trimmed when an
      /// older entry is re-run.
      /// </summary>
      const int               historyBufferSize = 50;

      /// <summary>
      /// Newest command first; Next walks toward older commands and Previous toward newer ones.
      /// </summary>
      LinkedList<string>       history        = new LinkedList<string>();
      /// <summary>
      /// Entry currently shown while browsing; null means the user is editing a fresh line.
      /// </summary>
      LinkedListNode<string>   historyNode = null;

      public  LogLevel       filterLogLevel;
      private int _errorCount = 0;
      private int _warnCount = 0;
      private string _importantCountStr;

      /// <summary>
      /// Oldest message first; LogMessage trims from the front so the count never exceeds
      /// displayMaxLines after an add.
      /// </summary>
      public List<Message>     messages         = new List<Message>();
      /// <summary>
      /// Case-insensitive substrings matched against a message's channel; a message is kept if any
      /// include pattern matches and dropped if any exclude pattern matches, with exclusion checked
      /// second.
      /// </summary>
      public List<string>      filterIncludePatterns = new List<string>();
      public List<string>      filterExcludePatterns = new List<string>();

      /// <summary>
      /// Drawn next to the mode button in Icon mode and above the input row in Mini mode.
      /// </summary>
      Message             _lastImportantMessage = null;

      private string          inputString             = "";
      /// <summary>
      /// Text to push into the text field on the next DrawInputBox call, because GUI.TextField
      /// returns the field's own value each pass; null means nothing pending.
      /// </summary>
      private string          nextInputString         = null;
      private string          dumpSuccessString       = "";

      /// <summary>
      /// Set when Return opens the input from Icon mode, so the console drops back to Icon after
      /// that one command runs.
      /// </summary>
      private bool            oneOffInputCommand      = false;

      /// <summary>
      /// Replaced in Initialize with an id from GUIUtility.GetControlID and then used to draw and
      /// raise the main window.
      /// </summary>
      private int             consoleWindowID         = -1234;

      GUIContent              windowTitle = null;
      /// <summary>
      /// Rebuilding the title also writes the window position back into the offsets, so this flag
      /// guards both steps.
      /// </summary>
      private bool            windowTitleDirty = true; // flag for regeneration of the string

      #endregion

      #region SCRIPTING

      /// <summary>
      /// Null until SetScriptingEngine; FindCommandMatch, AutoCompleteShowAllOptions,
      /// ExecuteAutoRunCommands and DrawReflectionBlock dereference it without a check.
      /// </summary>
      private IScriptEngine   scriptEngine            = null;

      /// <summary>
      /// Evaluated as a single command line when SetScriptingEngine is called.
      /// </summary>
      [Multiline]
      public string           scriptOnAwake           = "";

      #endregion

      #region STYLES
      /// <summary>
      /// Assigned to GUI.skin on each OnGUI pass that draws, and the source for the lazily built
      /// item styles.
      /// </summary>
      public GUISkin      debugGUISkin = null;

      #endregion

      #region TYPES

      /// <summary>
      /// CycleMode steps through these in value order from Hidden to Filtered and wraps back to
      /// Hidden; Hidden stops OnGUI from drawing anything.
      /// </summary>
      public
      enum WindowMode
      {
        Hidden    = -1,
        Icon      = 0,
        Mini      = 1,
        LogWindow = 2,
        Filtered  = 3
      }

      private struct Entry
      {
        public int    scope;
        public string name;
        public object value;
      }

      public delegate void DumpHandler();
      public delegate void DumpFileDelegate( string fullGenericPathAndFileName, string fileNameToReplace );

      /// <summary>
      /// Each event starts with an empty delegate so DumpProcess and BackupLogs can raise them
      /// without a null check.
      /// </summary>
      public event DumpHandler OnBeforeDump = delegate() { };
      public event DumpHandler OnAfterDump = delegate() { };
      /// <summary>
      /// Handlers receive a dump-folder path built from yourFilenameToReplace together with that
      /// same name, so they can derive a path for their own file.
      /// </summary>
      public event DumpFileDelegate OnDumpFile = delegate( string basePath, string fileNameToReplace ) { };

      #endregion

      /// <summary>
      /// Base unit for the bottom-row buttons; the dump button is 1.6 times this and the input
      /// field leaves three of these widths free.
      /// </summary>
      private float modeButtonWidth = 35f;
      public bool IsHidden { get { return this.mode == WindowMode.Hidden; } }

      #region COLOURS

      /// <summary>
      /// When true, Awake adds a DebugConsoleHelper component unless the object already has one.
      /// </summary>
      public bool enableDefaultKeybindings = true;

      // these are actually the max buffer available
      public int               displayMaxLines = 1000; 
      /// <summary>
      /// displayMaxLines caps the in-memory message list, while DumpMaxLines caps how many trailing
      /// lines of Unity's own log file are copied into a dump.
      /// </summary>
      public int               DumpMaxLines    = 20000;

      /// <summary>
      /// Minimum level shown by the filtered window and the corner block; SetFilterIncludeExclude
      /// overwrites it.
      /// </summary>
      public LogLevel          filterThreshold   = LogLevel.Log;

      // Color message text based on LogLevel
      public Color      colorForWarnings   = UnityEngine.Color.yellow;
      public Color      colorForErrors     = new Color(225, 108, 108);
      public Color      colorForInfo       = UnityEngine.Color.white;
      public Color      colorForDebug      = UnityEngine.Color.grey;

      public Color      colorForInput      = new Color(108, 225, 108);

      #endregion

      #region HELPER FUNCTIONS
      /// <summary>
      /// Grows a rect outward by an offset; for Rect(10,10,100,50) with 4 on every side it gives
      /// (6,6,108,58).
      /// </summary>
      private static
      Rect RectMinusOffset( Rect r, RectOffset offset )
      {
        return new Rect( r.x - offset.left, r.y - offset.top, r.width + offset.horizontal, r.height + offset.vertical );
      }

      /// <summary>
      /// Shrinks a rect inward by an offset; for Rect(0,0,100,50) with left and right 4 and top and
      /// bottom 2 it gives (4,2,92,46), which is how window and message contents are inset by
      /// padding.
      /// </summary>
      private static
      Rect RectPlusOffset( Rect r, RectOffset offset )
      {
        return new Rect( r.x + offset.left, r.y + offset.top, r.width - offset.horizontal, r.height - offset.vertical );
      }
      #endregion

      #region UNITY LIFECYCLE
      /// <summary>
      /// The base Awake runs first, and when SingletonInit reports false this instance skips the
      /// helper, layout and history setup.
      /// </summary>
      protected override void Awake()
      {
        logger.Log( "Awake called on " + gameObject.name );

        base.Awake();

        if ( !SingletonInit( true ) )
          return;

        if ( enableDefaultKeybindings )
        {
          if ( GetComponent<DebugConsoleHelper>() == null )
            gameObject.AddComponent<DebugConsoleHelper>();
        }

        // With useGUILayout false Unity skips the layout event for OnGUI; SetMode keeps this flag
        // in step with the window modes later.
        this.useGUILayout = (this.mode == WindowMode.LogWindow);

        Initialize();
      }

      /// <summary>
      /// Loads persisted state; the unlock flag comes from the test-tools flag or from the stored
      /// pref being 1, so a single successful unlock survives restarts until Lock deletes it.
      /// </summary>
      void Initialize()
      {
        DebugCommandsUnlocked = BattleTech.DebugBridge.TestToolsEnabled || PlayerPrefs.GetInt( kSTORED_UNLOCK_STATE, 0 ) == 1;

        // A passive control id is enough here; it only serves as the window id for GUI.Window and
        // BringWindowToFront.
        consoleWindowID = GUIUtility.GetControlID(FocusType.Passive);

        // load the history strings from prefs
        string[] historyStrings = PlayerPrefs.GetString( "Console.CommandHistory", "" ).Split('\n');

        // Only the first 50 split entries are looked at and blank ones are skipped but still count
        // toward that limit; "ls\n\nclear" loads two entries.
        for ( int i = 0; i < historyStrings.Length && i < historyBufferSize; ++i )
        {
          if ( !String.IsNullOrEmpty( historyStrings[i].Trim() ) )
            history.AddLast( historyStrings[i] );
        }

        historyNode = null;
      }


      /// <summary>
      /// Order matters: the engine must be stored before ListBindings and the awake script run,
      /// since both read it from this instance.
      /// </summary>
      public void SetScriptingEngine( IScriptEngine scriptEngine )
      {
        this.scriptEngine = scriptEngine;
        ListBindings();

        EvalInputString( scriptOnAwake );
      }

      /// <summary>
      /// Set by OnKeyUp when Tab is released in the input box and consumed by the next Update, so
      /// each press is counted once.
      /// </summary>
      bool didTabPredictionAdvance = false; // do not expand available options until key is released
      
      
      /// <summary>
      /// Milliseconds within which successive Tab presses count as one burst.
      /// </summary>
      const int QUICK_TAB_PRESS_TIME = 250;

      int numQuickTabPresses = 0;
      int lastAutoCompleteIndex = 0;
      DateTime lastTabPress = DateTime.MinValue;
      string previousInputString = string.Empty;
      string inputPrediction = string.Empty;

      void Update() 
      {
        // Completion runs before the dump check each frame, and both only touch state set earlier
        // by OnGUI or Dump.
        HandleInputAutoComplete();
        _Dump();
      }

      /// <summary>
      /// Resolves Tab bursts: Shift+Tab steps back one match at once; otherwise a third quick press
      /// steps forward at once, and once 250 ms pass without a press a single press steps forward
      /// and a double press lists all options, e.g. two taps 100 ms apart then a pause print the
      /// list.
      /// </summary>
      void HandleInputAutoComplete()
      {
        if ( didTabPredictionAdvance )
        {
          didTabPredictionAdvance = false;

          if ( Input.GetKey( KeyCode.LeftShift ) )
          {
            AutoCompleteAdvanceIndex( -1 );
            numQuickTabPresses = 0;
            lastTabPress = DateTime.MinValue;
          }
          else
          {
            DateTime now = DateTime.Now;
            double deltaPress = now.Subtract( lastTabPress ).TotalMilliseconds;

            // A press joins the burst if it is the first or came within the time window of the
            // previous one; because the quiet check below resets the count every frame, a late
            // press usually starts a new burst.
            if ( numQuickTabPresses == 0 || deltaPress < QUICK_TAB_PRESS_TIME )
            {
              numQuickTabPresses++;
            }

            if ( numQuickTabPresses > 2 )
            {
              AutoCompleteAdvanceIndex( +1 );
            }

            lastTabPress = now;
          }
        }

        // Runs every frame, so a pending one- or two-press burst is resolved on the first frame
        // after the quiet period.
        if ( DateTime.Now.Subtract( lastTabPress ).TotalMilliseconds > QUICK_TAB_PRESS_TIME )
        {
          if ( numQuickTabPresses == 1 )
          {
            AutoCompleteAdvanceIndex( +1 );
          }
          else if ( numQuickTabPresses == 2 )
          {
            AutoCompleteShowAllOptions( );
          }

          numQuickTabPresses = 0;
        }

        // Text changes from typing, history or completion are noticed here rather than in OnGUI,
        // so the prediction is recomputed once per frame at most.
        if ( inputString != previousInputString )
        {
          OnInputTextChanged();
          previousInputString = inputString;
        }
      }

      /// <summary>
      /// Recomputes the grey prediction shown above the input; any change in length restarts at the
      /// first match, while a same-length edit keeps the current match index.
      /// </summary>
      void OnInputTextChanged()
      {
        if ( String.IsNullOrEmpty( inputString ) )
        {
          ClearAutoComplete();
          return;
        }

        if ( inputString.Length > previousInputString.Length )
        {
          lastAutoCompleteIndex = 0;
        }
        else if ( inputString.Length < previousInputString.Length )
        {
          lastAutoCompleteIndex = 0;
        }

        inputPrediction = FindCommandMatch( inputString, lastAutoCompleteIndex );
        // When the typed text ends in a dot, the first match is usually that typed prefix itself,
        // so the index moves on to show a real member; typing "console." skips the "console."
        // entry.
        if ( inputPrediction.EndsWith( "." ) && inputString.EndsWith( "." ) )
        {
          ++lastAutoCompleteIndex;
          inputPrediction = FindCommandMatch( inputString, lastAutoCompleteIndex );
        }
      }

      /// <summary>
      /// Returns one completion for the text: binding keys from scope 200 that start with the
      /// trimmed, lower-cased text, plus each dotted prefix of those keys that also starts with it,
      /// sorted and picked by the wrapped offset. Keys are compared as stored, so a key with
      /// capitals never matches.
      /// </summary>
      string FindCommandMatch( string matchText, int offset )
      {
        if ( String.IsNullOrEmpty( matchText ) )
          return string.Empty;

        matchText = matchText.Trim();
        matchText = matchText.ToLower();

        List<string> matches = new List<string>();

        foreach ( var binding in scriptEngine.GetBindings( 200 ) )
        {
          if ( binding.Key.StartsWith( matchText ) )
          {
            matches.Add( binding.Key );
          }
        }

        int numMatches = matches.Count;
        if ( numMatches == 0 )
          return string.Empty;


        // Loops only over the original matches; numMatches was captured first, so prefixes
        // appended here are not expanded again.
        for ( int i = 0; i < numMatches; ++i )
        {
          string[] tokens = matches[i].Split('.');
          string constructedPerdiodAppendages = string.Empty;
          // Stops before the last token, so for "console.clear" with text "con" only "console." is
          // added as a prefix entry.
          for ( int j = 0, n = tokens.Length - 1; j < n; ++j )
          {

            string token = tokens[j];
            token = token.Trim();

            if ( String.IsNullOrEmpty( token ) )
              continue;

            constructedPerdiodAppendages += token + ".";

            if ( matches.Contains( constructedPerdiodAppendages ) )
              continue;

            if ( constructedPerdiodAppendages.StartsWith( matchText ) )
            {
              matches.Add( constructedPerdiodAppendages );
            }
          }
        }

        matches.Sort( ( x, y ) => x.CompareTo( y ) );

        // Double modulo keeps negative offsets in range: with 3 matches an offset of -1 gives ((-1
        // % 3) + 3) % 3 = 2, the last entry.
        offset = ((offset % matches.Count) + matches.Count) % matches.Count;

        return matches[offset];
      }

      /// <summary>
      /// Prints every binding in scope 200 whose key starts with the typed text, as the key's part
      /// up to and including its last dot followed by the bound member's own name; bindings of any
      /// other kind are left out.
      /// </summary>
      void AutoCompleteShowAllOptions()
      {
        StringBuilder builder = new StringBuilder();

        string matchText = inputString.Trim();
        matchText = matchText.ToLower();

        if ( String.IsNullOrEmpty( matchText ) )
          return;

        foreach ( var pos in scriptEngine.GetBindings( 200 ) )
        {
          if ( pos.Key.StartsWith( matchText ) )
          {
            string modifier = pos.Key;
            // A key without a dot yields an empty prefix, so only the member name is printed.
            int moreTokensIdx = pos.Key.LastIndexOf( "." );
            if ( moreTokensIdx >= 0 && moreTokensIdx <= modifier.Length )
              modifier = modifier.Substring( 0, moreTokensIdx + 1 );
            else
              modifier = string.Empty;
  
            if ( pos.Value.BindType == Binding.BindingType.METHOD )
            {
              var method = (MethodWrapper) pos.Value.BoundObject;
              builder.AppendLine( modifier + method.method.Name );
            }
            else if ( pos.Value.BindType == Binding.BindingType.FIELD_INFO )
            {
              var field = (FieldInfo) pos.Value.BoundObject;
              builder.AppendLine( modifier + field.Name );
            }
            else if ( pos.Value.BindType == Binding.BindingType.PROPERTY_INFO )
            {
              var prop = (PropertyInfo) pos.Value.BoundObject;
              builder.AppendLine( modifier + prop.Name );
            }
          }
        }

        // Nothing is logged when no binding matched.
        if ( builder.Length > 0 )
          logger.Log( builder.ToString() );
      }

      /// <summary>
      /// Moves the match index and recomputes the prediction at once; FindCommandMatch wraps the
      /// index, so stepping past either end cycles around.
      /// </summary>
      void AutoCompleteAdvanceIndex( int direction )
      {
        lastAutoCompleteIndex += direction;
        inputPrediction = FindCommandMatch( inputString, lastAutoCompleteIndex );
      }

      /// <summary>
      /// Emptying previousInputString makes the next Update see a change whenever the field holds
      /// text, so the prediction is rebuilt from the new input.
      /// </summary>
      void ClearAutoComplete()
      {
        previousInputString = String.Empty;
        inputPrediction = String.Empty;
      }

      /// <summary>
      /// Unsubscribes the singleton instance's handler, the same one CaptureUnityLogs subscribed,
      /// so Unity does not keep calling a destroyed console.
      /// </summary>
      protected override void OnDestroy()
      {
        base.OnDestroy();
        if ( capturingUnityLogs )
          Application.logMessageReceived -= LazySingletonBehavior<DebugConsole>._instance.HandleLog;
      }

      /// <summary>
      /// Three cases: with no browsed entry the current text is pushed to the front as a scratch
      /// entry and browsed; at the front that scratch entry is updated; while browsing older
      /// entries, a commit drops the front entry and pushes the non-blank text after trimming to
      /// the cap. A commit then saves the whole list.
      /// </summary>
      void HistorySaveCurrent( bool newCommand )
      {
        if ( historyNode == null )
        {
          historyNode = history.AddFirst( inputString );
        }
        else if ( historyNode == history.First )
        {
          historyNode.Value = inputString;
        }
        else if ( newCommand )
        {
          history.RemoveFirst();
          if ( !String.IsNullOrEmpty( inputString.Trim() ) )
          {
            // trim down end
            while ( history.Count >= historyBufferSize )
              history.RemoveLast();

            history.AddFirst( inputString );
          }
          historyNode = null;
        }

        if ( newCommand )
        {
          // once we have executed a command, save the string buffer
          StringBuilder builder = new StringBuilder();
          LinkedListNode<string> node = history.First;

          int i = 0;
          while ( node != null )
          {
            if ( i > 0 )
              builder.Append( '\n' );
            builder.Append( node.Value );
            node = node.Next;
            ++i;
          }

          PlayerPrefs.SetString( "Console.CommandHistory", builder.ToString() );
          PlayerPrefs.Save();
        }
      }

      /// <summary>
      /// Saves the text being edited without committing, then steps to an older entry. From a fresh
      /// line the first press makes the edited text the front entry, so Next lands on the last
      /// command run.
      /// </summary>
      void HistoryUp()
      {
        HistorySaveCurrent( false );

        // A null historyNode here is reached only when the list is empty, since HistorySaveCurrent
        // just set it otherwise.
        LinkedListNode<string> nextNode = (historyNode == null) ? history.First : historyNode.Next;

        if ( nextNode != null )
        {
          historyNode = nextNode;
          // Goes through nextInputString because the text field can only be changed on its next
          // draw.
          nextInputString = nextNode.Value;
        }
      }

      /// <summary>
      /// Steps toward newer entries; at the front entry or when not browsing it does nothing.
      /// </summary>
      void HistoryDown()
      {
        if ( historyNode == null )
          return;

        LinkedListNode<string> prevNode = historyNode.Previous;

        if ( prevNode != null )
        {
          historyNode = prevNode;
          nextInputString = prevNode.Value;
        }
      }
      
      /// <summary>
      /// Runs on key release, because OnGUI routes every KeyUp event here and ends the pass.
      /// </summary>
      void OnKeyUp()
      {
        switch(Event.current.keyCode)
        {
          case KeyCode.Escape:
          {
            // Escape only drops focus from the input box.
            if ( GUI.GetNameOfFocusedControl() == InputBoxName )
              GUI.FocusControl( "" );
            break;
          }
          case KeyCode.UpArrow:
          {
            HistoryUp();
            Event.current.Use();
            // Clearing completion after moving through history keeps a stale prediction from
            // lingering.
            ClearAutoComplete();
            break;
          }
          case KeyCode.DownArrow:
          {
            HistoryDown();
            Event.current.Use();
            // Back at the newest entry, the current prediction replaces the field's text, so Down
            // also accepts a completion.
            if ( historyNode == null || historyNode.Previous == null )
            {
              // is first node
              nextInputString = inputPrediction;
            }
            else
            {
              ClearAutoComplete();
            }
            break;
          }
          case KeyCode.Tab:
          {
            // Tab counts only while the input box has focus; re-setting the control name keeps the
            // field addressable on this pass.
            if ( GUI.GetNameOfFocusedControl() == InputBoxName )
            {
              didTabPredictionAdvance = true;
              GUI.SetNextControlName( InputBoxName );
            }
            break;
          }
          case KeyCode.Return:
          {
            if ( GUI.GetNameOfFocusedControl() == InputBoxName )
            {
              // Commits the line into history before evaluating it, so a failing command is still
              // recalled.
              HistorySaveCurrent( true );
              // Browsing restarts at the newest entry on the next Up press.
              historyNode = null;

              EvalInputString( inputString );
              // Empties the field on the next draw.
              nextInputString = "";
              ClearAutoComplete();

              if ( oneOffInputCommand )
              {
                oneOffInputCommand = false;
                SetMode( WindowMode.Icon );
              }

              Event.current.Use();
            }
            else if ( enabled && mode != WindowMode.Hidden )
            {
              // From Icon mode, Return opens Mini mode for a single command and focuses the input;
              // SetMode runs first because it resets the one-off flag.
              if ( mode == WindowMode.Icon )
              {
                this.SetMode( WindowMode.Mini );
                oneOffInputCommand = true;
              }
              GUI.FocusControl( InputBoxName );
              Event.current.Use();
            }
            break;
          }
        }
      }

      

      #endregion

      #region EXTERNAL METHODS

      /// <summary>
      /// Values are stored as given without clamping; the offsets only take effect while the window
      /// has never been placed, since later OnGUI passes keep the dragged position.
      /// </summary>
      public
      void SetWindowSettings( float x, float y, float w, float h )
      {
        windowOffsetX = x;
        windowOffsetY = y;
        windowWidthPercent  = w;
        windowHeightPercent = h;
      }

      public
      void GetWindowSettings( out float x, out float y, out float w, out float h )
      {
        x = windowOffsetX;
        y = windowOffsetY;
        w = windowWidthPercent;
        h = windowHeightPercent;
      }

      /// <summary>
      /// The level arrives as an int and is cast to LogLevel; each blob is split on commas, trimmed
      /// and stripped of empty pieces, so " ai , ,net" gives "ai" and "net". A null blob throws in
      /// Split.
      /// </summary>
      public
      void SetFilterIncludeExclude( int filteredLevel, string includesBlob, string excldesBlob )
      {
        filterThreshold = (LogLevel) filteredLevel;

        filterIncludePatterns.Clear();
        foreach ( string unfilteredIncludePattern in includesBlob.Split( ',' ) )
        {
          string includePattern = unfilteredIncludePattern.Trim();
          if ( !String.IsNullOrEmpty( includePattern ) )
          {
            filterIncludePatterns.Add( includePattern );
          }
        }

        filterExcludePatterns.Clear();
        foreach ( string unfilteredExcludePattern in excldesBlob.Split( ',' ) )
        {
          string excludePattern = unfilteredExcludePattern.Trim();
          if ( !String.IsNullOrEmpty( excludePattern ) )
          {
            filterExcludePatterns.Add( excludePattern );
          }
        }
      }

      /// <summary>
      /// Ignored entirely while debug commands are locked. Otherwise it enables the component,
      /// clears any one-off command, flags the title for rebuilding, and runs auto-run bindings
      /// when leaving Hidden.
      /// </summary>
      public
      void SetMode( WindowMode nextMode )
      {
        if ( !DebugCommandsUnlocked )
          return;

        bool wasHidden = mode == WindowMode.Hidden;

        mode = nextMode;
        this.oneOffInputCommand = false;
        // Only the two window modes use GUILayout-aware drawing, so the layout pass is skipped in
        // the others.
        this.useGUILayout = (mode == WindowMode.LogWindow || mode == WindowMode.Filtered);
        enabled = true;
        windowTitleDirty = true;

        if ( wasHidden )
          ExecuteAutoRunCommands();
      }

      /// <summary>
      /// Moves one step along Hidden, Icon, Mini, LogWindow, Filtered and back to Hidden; any other
      /// value is left unchanged.
      /// </summary>
      public
      void CycleMode()
      {
        switch( mode )
        {
          case WindowMode.Hidden:
            SetMode( WindowMode.Icon );
            break;
          case WindowMode.Icon:
            SetMode( WindowMode.Mini );
            break;
          case WindowMode.Mini:
            SetMode( WindowMode.LogWindow );
            break;
          case WindowMode.LogWindow:
            SetMode( WindowMode.Filtered );
            break;
          case WindowMode.Filtered:
            SetMode( WindowMode.Hidden );
            break;
          default:
            break;
        }
      }

      /// <summary>
      /// Switches between Mini and Icon; from any other mode it goes to Mini.
      /// </summary>
      public
      void ToggleModeMini()
      {
        if ( mode != WindowMode.Mini )
          SetMode( WindowMode.Mini );
        else
          SetMode( WindowMode.Icon );
      }

      /// <summary>
      /// Disabling the component stops Unity from calling its Update and OnGUI, which hides
      /// everything including the unlock scanning and key handling.
      /// </summary>
      public
      void ToggleVisible()
      {
        SetVisible( !enabled );
      }

      public
      void SetVisible( bool val )
      { 
        enabled = val; 

        // Dropping focus on hide stops the hidden text field from keeping keyboard input.
        if ( !enabled && GUI.GetNameOfFocusedControl() == InputBoxName )
          GUI.FocusControl( "" );
      }

      /// <summary>
      /// Evaluates the key of every binding, in every scope the engine context reports, whose
      /// binder is marked AutoRun; SetMode runs this each time the console leaves Hidden.
      /// </summary>
      public
      void ExecuteAutoRunCommands()
      {
        IEnumerator walker = scriptEngine.Context.GetScopes().GetEnumerator();
        while ( walker.MoveNext() )
        {
          int scope = (int) walker.Current;

          IEnumerator scopedWalker = scriptEngine.GetBindings( scope ).GetEnumerator();
          while ( scopedWalker.MoveNext() )
          {
            var pos = (KeyValuePair<string,Binding>) scopedWalker.Current;
            if ( pos.Value.ScriptBinder.AutoRun )
            {
              scriptEngine.Eval( pos.Key );
            }
          }
        }
      }

      #endregion

      #region STATIC METHODS

      /// <summary>
      /// Every static Log overload goes through Instance on the console channel; this one uses
      /// white rather than the level color.
      /// </summary>
      public static
      void Log( string text )
      {
        Instance.LogMessage( DebugConsoleChannel, text, LogLevel.Log, Color.white );
      }

      public static 
      void Log( string text, LogLevel level )
      {
        // The color is looked up from the level, so warnings and errors get their configured
        // colors.
        Instance.LogMessage( DebugConsoleChannel, text, level, Instance.LevelColor( level ) );
      }

      public static 
      void Log( string text, Color displayColor )
      {
        Instance.LogMessage( DebugConsoleChannel, text, LogLevel.Log, displayColor );
      }

      public static 
      void Log( string text, LogLevel level, Color displayColor )
      {
        Instance.LogMessage( DebugConsoleChannel, text, level, displayColor );
      }

      public static 
      void LogWarning( string text )
      {
        Log( text, LogLevel.Warning );
      }      

      public static 
      void LogError( string text )
      {
        Log( text, LogLevel.Error );
      }

      /// <summary>
      /// Does nothing when no console instance exists; otherwise it empties the log and resets the
      /// counters.
      /// </summary>
      [ScriptBinding]
      public static 
      void Clear()
      {
        if ( LazySingletonBehavior<DebugConsole>.HasInstance )
        {
          LazySingletonBehavior<DebugConsole>.Instance.ClearLog();
        }
      }              

      /// <summary>
      /// Groups every binding by name, with its scope, across all scopes of the engine context and
      /// builds a sorted list of the names; it returns early when no instance exists.
      /// </summary>
      [ScriptBinding()]
      public static
      void ListBindings()
      {
        if ( !LazySingletonBehavior<DebugConsole>.HasInstance )
          return;
        
        IScriptEngine scriptEngine = LazySingletonBehavior<DebugConsole>.Instance.scriptEngine;

        Dictionary<string, List<KeyValuePair<int,object>>> bindings = new Dictionary<string, List<KeyValuePair<int, object>>>();

        IEnumerator walker = scriptEngine.Context.GetScopes().GetEnumerator();
        while ( walker.MoveNext() )
        {
          int scope = (int) walker.Current;
  
          IEnumerator scopedWalker = scriptEngine.Context.GetBindings( scope ).GetEnumerator();
          while ( scopedWalker.MoveNext() )
          {
            var pos = (KeyValuePair<string,Binding>) scopedWalker.Current;
  
            List<KeyValuePair<int, object>> bindingsForName;
            if ( !bindings.TryGetValue( pos.Key, out bindingsForName ) )
            {
              bindingsForName = new List<KeyValuePair<int, object>>();
              bindings.Add( pos.Key, bindingsForName );
            }
            
            bindingsForName.Add( new KeyValuePair<int, object>( scope, pos.Value ) );
          }
        }
        var listOfBindings = new List<string>( bindings.Keys );
        listOfBindings.Sort();
      }


      /// <summary>
      /// The setter is ignored until an instance exists; otherwise it subscribes or unsubscribes
      /// the instance's HandleLog on Unity's log event.
      /// </summary>
      public static bool CaptureUnityLogs
      {
        get { return capturingUnityLogs; }
        set
        {
          if ( LazySingletonBehavior<DebugConsole>._instance == null)
          {
            return;
          }

          capturingUnityLogs = value;
          if ( capturingUnityLogs )
            Application.logMessageReceived += LazySingletonBehavior<DebugConsole>._instance.HandleLog;
          else
            Application.logMessageReceived -= LazySingletonBehavior<DebugConsole>._instance.HandleLog;
        }
      }

      private static bool capturingUnityLogs = false;

      /// <summary>
      /// Separator used to split Unity stack traces into frames.
      /// </summary>
      private static readonly char[] NEWLINE = {'\n'};

      /// <summary>
      /// Forwards Unity log events into the console: plain logs and any other type are ignored,
      /// warnings become one warning line, and errors, asserts and exceptions add one error line
      /// per non-empty stack frame after the third. Each frame line's marker grows by a space, so
      /// the trace is drawn as a staircase.
      /// </summary>
      void HandleLog( string logString, string stackTrace, LogType type )
      {
        string[] splitStackTrace = stackTrace.Split( NEWLINE );

        int skipAmount = 3;

        string tabString = "   *";

        switch( type )
        {
          default:
            return;
          case LogType.Error:
            LogError( logString );
            for ( int i = skipAmount; i < splitStackTrace.Length; ++i )
            {
              string tokens = splitStackTrace[i];
              if ( tokens.Length > 0 )
              {
                tabString += " ";
                LogError( tabString + tokens );
              }
            }
            break;
          case LogType.Assert:
            LogError( "ASSERT: " + logString );
            for ( int i = skipAmount; i < splitStackTrace.Length; ++i )
            {
              string tokens = splitStackTrace[i];
              if ( tokens.Length > 0 )
              {
                tabString += " ";
                LogError( tabString + tokens );
              }
            }
            break;
          case LogType.Exception:
            LogError( "EXCEPTION: " + logString );
            for ( int i = skipAmount; i < splitStackTrace.Length; ++i )
            {
              string tokens = splitStackTrace[i];
              if ( tokens.Length > 0 )
              {
                tabString += " ";
                LogError( tabString + tokens );
              }
            }
            break;
          case LogType.Warning:
            LogWarning( logString );
            break;
          case LogType.Log:
            break;
        }
      }

      #endregion

      #region INTERNAL METHODS

      /// <summary>
      /// Starts the dump coroutine only when one is requested and none is running; Update calls
      /// this every frame.
      /// </summary>
      void _Dump()
      {
        if ( needsDump && dumpProcess == null )
        {
          dumpProcess = StartCoroutine(DumpProcess());
        }
      }

      /// <summary>
      /// Spreads a dump over several frames: it raises OnBeforeDump, logging any handler failure,
      /// waits a frame, writes the log files and requests a screenshot, waits, optionally zips and
      /// opens the dump folder, waits again and then clears its flags.
      /// </summary>
      IEnumerator DumpProcess()
      {
        if ( !needsDump )
          yield break;

          try
          {
            OnBeforeDump();
          }
          catch (Exception e)
          {
            logger.LogError( "Event trigger for OnBeforeDump failed: " + e );
          }

        // The yield lets OnBeforeDump handlers finish their frame before files are written.
        yield return null;
        
          BackupLogs( true, true );
        ScreenCapture();

        // Unity writes a requested screenshot at the end of the frame, so this wait lets the
        // capture reach disk before the folder is zipped.
        yield return null;
        if ( zipAndOpen )
        {
          try
          {
            Debugging.DebugUtil.ZipSessionFolder( null );
            Debugging.DebugUtil.OpenInFileBrowser.Open( Path.GetFullPath("DumpBox") );
          }
          catch (Exception e)
          {
            logger.LogException( "zipAndOpen exception", e);
          }
        }
        
        yield return null;
        
        zipAndOpen  = false;

        needsDump = false;
        // Cleared last, so a new dump can only start after this one has fully finished.
        dumpProcess = null;
        yield break;
      }

      #endregion

      #region GUI RENDERERS

      /// <summary>
      /// True while typed keys are being collected for the unlock code.
      /// </summary>
      bool scanForUnlockCode = false;
      private const float enterUnlockResetDelay = 1f;
      /// <summary>
      /// Seconds elapsed in the window for the second unlock chord; -1 means idle, and any value of
      /// 0 or more makes ScanForUnlockCode eat the next key press.
      /// </summary>
      float unlockResetCurrent = -1f;

      public static bool DebugCommandsUnlocked { get; private set; }

      private const string DEBUG_UNLOCK_CODE = "hbsrocks";
      private const string kSTORED_UNLOCK_STATE = "last_debug_state";
      private string secretCodeBuffer = "";
      /// <summary>
      /// Rows of inclusive key code bounds read by ValidPasswordCharacter.
      /// </summary>
      static int[,] validKeyCodeRanges = new int[,]
      {
        { 32, 122 },
      };

      /// <summary>
      /// Draws the unfiltered log inside the window in two passes: a layout pass gives each message
      /// at or above displayThreshold its y and height and finds the widest line, then a scroll
      /// view sized to that content draws the visible ones. The input row takes the bottom strip of
      /// two button lines.
      /// </summary>
      void DrawMainWindowContents( Rect rect )
      {
        GUI.BeginGroup( rect );

        rect.x = 0;
        rect.y = 0;

        // Two button lines tall: one for the prediction label and one for the input controls.
        float lineHeight = (GUI.skin.button.lineHeight + GUI.skin.button.padding.vertical) * 2;

        Rect area = new Rect( rect.x,
                              rect.y,
                              rect.width,
                              rect.height - lineHeight - GUI.skin.button.margin.top );

        GUI.Box( area, GUIContent.none );
        bool drawChannelNames = false;

        float maxWidth = rect.width;

        float y = 0;
        {
          int count = messages.Count;
          for ( int i = 0; i < count; ++i )
          {
            Message curmsg = messages[i];
            // wasVisible carries this pass's decision to the draw loop below, so both loops agree
            // on which messages are shown.
            if ( curmsg.level >= displayThreshold )
            {
              curmsg.wasVisible = true;
              curmsg.Layout( ref y, ref maxWidth, drawChannelNames );
            }
            else
            {
              curmsg.wasVisible = false;
            }
          }
        }

        Rect view = new Rect( 0, 0, maxWidth, y );
        logScrollPos = GUI.BeginScrollView( area, logScrollPos, view );
        
        int messageCount = messages.Count;
        for ( int i = 0; i < messageCount; ++i )
        {
          Message curmsg = messages[i];
          if ( curmsg.wasVisible )
          {
            curmsg.Draw( maxWidth, drawChannelNames );
          }
        }

        GUI.EndScrollView( true );

        // The view counts as at the bottom when within one message line of it; with content 1000
        // high, an area 300 high and lines of 20 it stays locked once the scroll y reaches 680.
        logScrollLocked = logScrollPos.y >= view.height - area.height - _styleItemMessage.lineHeight;


        DrawInputRow( new Rect( rect.x, 
                                rect.height - lineHeight, 
                                rect.width, 
                                lineHeight ), 
                      true );

        GUI.EndGroup();
      }


      /// <summary>
      /// Window callback for GUI.Window; the content rect is inset by the window padding and the
      /// contents follow the mode.
      /// </summary>
      void MainWindow( int windowID )
      {
        Rect rect = RectPlusOffset(
          new Rect( 0, 0, windowRect.width, windowRect.height ), 
            GUI.skin.window.padding );

        if ( mode == WindowMode.LogWindow )
          DrawMainWindowContents( rect );
        else
          DrawFilteredWindowContents( rect );

        // Called after the contents so the buttons and text field get their clicks before the
        // window claims a drag.
        GUI.DragWindow();
      }

      /// <summary>
      /// Fills the Mini-mode corner block with up to max of the newest messages that pass the
      /// filter threshold and patterns, then draws them. Layout runs newest first, so the newest
      /// message lands at rect.y and older ones below it; any further matches are dropped.
      /// </summary>
      void DrawFilteredCornerBlock( Rect rect, int max, bool drawShadow )
      {
        bool drawChannelNames = false;

        float maxWidth = rect.width;

        float y = rect.y;
        
        int remaining = max;

        // doing this, we cannot have jitter, but we will drop messages
        // filter first
        for ( int i = messages.Count - 1; i >= 0; --i )
        {
          Message curmsg = messages[i];
          curmsg.wasVisible = false;

          if ( curmsg.level < filterThreshold )
            continue;

          // Once the quota is used up the rest are only skipped, which keeps their wasVisible
          // false for the draw loop.
          if ( remaining <= 0 )
            continue;

          if ( filterIncludePatterns.Count > 0 )
          {
            bool isIncluded = false;
            for ( int j = 0; j < filterIncludePatterns.Count; ++j )
            {
              string includePattern = filterIncludePatterns[j].Trim();
              // Channel "NetSync" is kept by include pattern "net", but exclude pattern "sync"
              // then removes it.
              if ( curmsg.channelText.IndexOf( includePattern, StringComparison.OrdinalIgnoreCase ) >= 0 )
              {
                isIncluded = true;
              }
            }
            if ( !isIncluded )
              continue;
          }

          if ( filterExcludePatterns.Count > 0 )
          {
            bool isExcluded = false;
            for ( int j = 0; j < filterExcludePatterns.Count; ++j )
            {
              string excludePattern = filterExcludePatterns[j].Trim();
              if ( curmsg.channelText.IndexOf( excludePattern, StringComparison.OrdinalIgnoreCase ) >= 0 )
              {
                isExcluded = true;
              }
            }
            if ( isExcluded )
              continue;
          }
          
          curmsg.wasVisible = true;
          curmsg.Layout( ref y, ref maxWidth, drawChannelNames );

          --remaining;
        }

        // then draw from bottom up
        for ( int i = messages.Count - 1; i >= 0; --i )
        {
          Message curmsg = messages[i];
          if ( curmsg.wasVisible )
          {
            Rect curRect = new Rect( 0, curmsg.lastY, maxWidth, curmsg.height );
            // The shadow is the full message drawn twice in black, one pixel up-left and one pixel
            // down-right, before the colored text on top, so text stays readable over the game
            // view.
            if ( drawShadow )
            {
              curRect.x -= 1; curRect.y -= 1;
              curmsg.Draw( curRect, drawChannelNames, true, false );
              curRect.x += 2; curRect.y += 2;
              curmsg.Draw( curRect, drawChannelNames, true, false );
              curRect.x -= 1; curRect.y -= 1;
            }

            curmsg.Draw( curRect, drawChannelNames, true, true );
          }
        }
      }

      /// <summary>
      /// Same two-pass scroll drawing as the main log window, but a message is shown by the filter
      /// threshold and the include and exclude patterns instead of displayThreshold.
      /// </summary>
      void DrawFilteredWindowContents( Rect rect )
      {
        GUI.BeginGroup( rect );

        rect.x = 0;
        rect.y = 0;

        float lineHeight = (GUI.skin.button.lineHeight + GUI.skin.button.padding.vertical) * 2;

        Rect area = new Rect( rect.x,
                              rect.y,
                              rect.width,
                              rect.height - lineHeight - GUI.skin.button.margin.top );

        GUI.Box( area, GUIContent.none );
        bool drawChannelNames = false;

        float maxWidth = rect.width;

        float y = 0;
        {
          int count = messages.Count;
          for ( int i = 0; i < count; ++i )
          {
            Message curmsg = messages[i];
            curmsg.wasVisible = false;

            if ( curmsg.level < filterThreshold )
              continue;

            if ( filterIncludePatterns.Count > 0 )
            {
              bool isIncluded = false;
              for ( int j = 0; j < filterIncludePatterns.Count; ++j )
              {
                string includePattern = filterIncludePatterns[j].Trim();
                if ( curmsg.channelText.IndexOf( includePattern, StringComparison.OrdinalIgnoreCase ) >= 0 )
                {
                  isIncluded = true;
                }
              }
              if ( !isIncluded )
                continue;
            }

            if ( filterExcludePatterns.Count > 0 )
            {
              bool isExcluded = false;
              for ( int j = 0; j < filterExcludePatterns.Count; ++j )
              {
                string excludePattern = filterExcludePatterns[j].Trim();
                if ( curmsg.channelText.IndexOf( excludePattern, StringComparison.OrdinalIgnoreCase ) >= 0 )
                {
                  isExcluded = true;
                }
              }
              if ( isExcluded )
                continue;
            }
            
            curmsg.wasVisible = true;
            curmsg.Layout( ref y, ref maxWidth, drawChannelNames );
          }
        }

        Rect view = new Rect( 0, 0, maxWidth, y );
        logScrollPos = GUI.BeginScrollView( area, logScrollPos, view );
        
        int messageCount = messages.Count;
        for ( int i = 0; i < messageCount; ++i )
        {
          Message curmsg = messages[i];
          if ( curmsg.wasVisible )
          {
            curmsg.Draw( maxWidth, drawChannelNames );
          }
        }

        GUI.EndScrollView( true );

        // Same bottom-within-one-line rule as the unfiltered window decides whether new messages
        // keep the view pinned.
        logScrollLocked = logScrollPos.y >= view.height - area.height - _styleItemMessage.lineHeight;


        DrawInputRow( new Rect( rect.x, 
                                rect.height - lineHeight, 
                                rect.width, 
                                lineHeight ), 
                      true );

        GUI.EndGroup();
      }

      /// <summary>
      /// Draws a grid of buttons, one for each parameterless method binding across all scopes, four
      /// per row, and evaluates the binding's name when one is clicked; rows stack upward because
      /// rect.y decreases.
      /// </summary>
      void DrawReflectionBlock(Rect rect)
      {
        float buttonHeight = (GUI.skin.button.lineHeight + GUI.skin.button.padding.vertical);

        float buttonWtf = 140;
        int widthCount = 0;
        int maxWidths = 4;
        rect.width = buttonWtf;

        IScriptEngine scriptEngine = this.scriptEngine;
        IEnumerator walker = scriptEngine.Context.GetScopes().GetEnumerator();
        while ( walker.MoveNext() )
        {
          int scope = (int) walker.Current;

          IEnumerator scopedWalker = scriptEngine.Context.GetBindings( scope ).GetEnumerator();
          while ( scopedWalker.MoveNext() )
          {
            var pos = (KeyValuePair<string,Binding>) scopedWalker.Current;

            string label = string.Empty;
            if ( pos.Value.BindType == Binding.BindingType.METHOD )
            {
              var method = (MethodWrapper) pos.Value.BoundObject;
              ParameterInfo[] parms = method.method.GetParameters();
              if ( parms == null || parms.Length == 0 )
              {
                label = pos.Key;
                if (GUI.Button( rect, label ))
                {
                  EvalInputString( label );
                }

                rect.x += buttonWtf;
                ++ widthCount;
              }
            }

            if ( widthCount >= maxWidths )
            {
              rect.x = 0f;
              rect.y -= buttonHeight;
              widthCount = 0;
            }
          }
        }
      }

      /// <summary>
      /// With any errors logged the button shows the saved count in the error color; otherwise,
      /// with warnings, it shows that count in the warning color; otherwise it shows "&gt;". A
      /// click cycles the mode, and the GUI colors are restored afterward.
      /// </summary>
      void DrawModeButton(Rect rect)
      {
        Color defaultBG = GUI.backgroundColor;
        Color defaultColor = GUI.color;
        Color defaultContent = GUI.contentColor;
        string label = ">";
        if ( _errorCount > 0 )
        {
          GUI.backgroundColor = Color.grey;
          GUI.contentColor    = Color.white;
          GUI.color           = LevelColor( LogLevel.Error );
          label               = _importantCountStr;
        }
        else if ( _warnCount > 0 )
        {
          GUI.backgroundColor = Color.grey;
          GUI.contentColor    = Color.white;
          GUI.color           = LevelColor( LogLevel.Warning );
          label               = _importantCountStr;
        }
        if ( GUI.Button( rect, label ) )
        {
          CycleMode();
        }
        GUI.backgroundColor = defaultBG;
        GUI.color           = defaultColor;
        GUI.contentColor    = defaultContent;
      }

      /// <summary>
      /// Draws the plain dump button and, to its left, a wider button that also zips and opens the
      /// dump folder; with a 56-pixel dump button the second sits 136 pixels to the left and is 126
      /// wide, leaving a 10-pixel gap.
      /// </summary>
      void DrawDumpButton(Rect rect)
      {
        Color defaultBG = GUI.backgroundColor;
        Color defaultColor = GUI.color;
        Color defaultContent = GUI.contentColor;
        string label = "Dump";
        if ( GUI.Button( rect, label ) )
        {
          Dump();
        }
        label = "Dump.Zip.Open";
        Rect zipRect = rect;
        zipRect.x -= (rect.width + 80);
        zipRect.width += 70;
        if ( GUI.Button( zipRect, label ) )
        {
          zipAndOpen = true;
          Dump();
        }
        GUI.backgroundColor = defaultBG;
        GUI.color           = defaultColor;
        GUI.contentColor    = defaultContent;
      }

      /// <summary>
      /// Steps in order: unlock scanning may eat keys and stop the pass, key releases go to OnKeyUp
      /// and end the pass, Hidden draws nothing, then the skin and styles are set up and the dump
      /// button and the mode's view are drawn.
      /// </summary>
      void OnGUI()
      {
        if ( !ScanForUnlockCode() )
          return;

        // KeyUp events end the pass here, so nothing is drawn on those events.
        if ( Event.current.type == EventType.KeyUp )
        {
          OnKeyUp();
          return;
        }

        if ( mode == WindowMode.Hidden )
          return;

        GUI.skin = debugGUISkin;

        #region 
        
        // Styles are built once from the debug skin; since they are static, a skin change after
        // the first pass does not rebuild them.
        if( _styleItemBox == null )
        {
          GUISkin skin = GUI.skin;
        
          #region Backgrounds

          _styleItemBox   = new GUIStyle( skin.GetStyle( "box" ) );
          
          #endregion

          #region Fonts
            
          _styleItemChannel = new GUIStyle( skin.label );
          _styleItemChannel.alignment = TextAnchor.MiddleCenter;
          _styleItemChannel.clipping = TextClipping.Clip;
          _styleItemChannel.wordWrap = false;
          _styleItemChannel.stretchWidth = false;
          _styleItemChannel.fixedWidth = 120f;
          _styleItemChannel.padding = new RectOffset( 2, 2, 1, 1 );
          _styleItemChannel.margin = new RectOffset( 0, 0, 0, 0 );

          _styleItemMessage = new GUIStyle( skin.label );
          _styleItemMessage.alignment = TextAnchor.MiddleLeft;
          _styleItemMessage.clipping = TextClipping.Overflow;
          _styleItemMessage.wordWrap = false;
          _styleItemMessage.stretchWidth = true;
          _styleItemMessage.padding = new RectOffset( 2, 2, 1, 1 );
          _styleItemMessage.margin = new RectOffset( 0, 0, 0, 0 );

          #endregion
        }
        #endregion

        float buttonHeight = GUI.skin.button.lineHeight + GUI.skin.button.padding.vertical;

        Rect dumpRect = new Rect( Screen.width - (modeButtonWidth * 1.6f), Screen.height - buttonHeight, modeButtonWidth * 1.6f, buttonHeight );

        DrawDumpButton( dumpRect );

        if ( mode == WindowMode.LogWindow || mode == WindowMode.Filtered )
        {


          #region Main Window

          float height = Screen.height * windowHeightPercent;
          float width  = Screen.width * windowWidthPercent;
          // set defaults
          if ( windowRect.width == 0 || windowRect.height == 0 )
          {
            float x = windowOffsetX;
            float y = (Screen.height - height) + windowOffsetY;
            windowRect = new Rect( x, y, width, height );
          }
          else
          {
            windowRect.width = width;
            windowRect.height = height;
          }

          if ( windowTitleDirty )
          {

            // Writes the placement back relative to the bottom: with a 1000-pixel screen, a
            // 500-pixel window and y at 400 the offset becomes -100, and (1000 - 500) + (-100)
            // rebuilds y at 400.
            windowOffsetX = windowRect.x;
            windowOffsetY = (windowRect.y - Screen.height) + height;

            if ( windowTitle == null )
              windowTitle = new GUIContent();

            if ( mode == WindowMode.LogWindow )
            {
              windowTitle.text = string.Format( "Console (Errors: {0}, Warnings: {1})",
                  _errorCount,
                  _warnCount );
            }
            else
            {
              // The filtered title lists the threshold and every pattern, each followed by a comma
              // and space.
              StringBuilder title = new StringBuilder();
              title.Append( "Filtered " + filterThreshold );
              if ( filterIncludePatterns.Count > 0 )
              {
                title.Append( " Includes: " );
                for ( int i = 0; i < filterIncludePatterns.Count; ++i )
                {
                  title.Append( filterIncludePatterns[i] );
                  title.Append( ", " );
                }
              }

              if ( filterExcludePatterns.Count > 0 )
              {
                title.Append( " Excludes: " );
                for ( int i = 0; i < filterExcludePatterns.Count; ++i )
                {
                  title.Append( filterExcludePatterns[i] );
                  title.Append( ", " );
                }
              }

              windowTitle.text = title.ToString();
            }

            windowTitleDirty = false;
          }

          // GUI.Window returns the rect after any drag this pass, which is stored for the next
          // pass.
          windowRect = GUI.Window( consoleWindowID, 
                                   windowRect, 
                                   MainWindow, 
                                   windowTitle, 
                                   GUI.skin.window );

          GUI.BringWindowToFront( consoleWindowID ); 

          #endregion

          // The window modes draw nothing else on screen.
          return; // done - no other rendering please
        }        
        #region Mini Window

        // Each bottom row is two button lines high; the input row sits in the lowest one.
        float shiftHeight  = buttonHeight * 2;

        Rect bottomRectDiag  = new Rect( 0, 
                                         Screen.height - (shiftHeight * 2), 
                                         0, 
                                         shiftHeight );
        Rect bottomRectInput = new Rect( 0, 
                                         Screen.height - (shiftHeight * 1), 
                                         modeButtonWidth,
                                         shiftHeight );

        if ( mode == WindowMode.Icon )
        {
          // Icon mode shows only the mode button, the dump buttons and the first line of the
          // latest important message beside them.
          DrawModeButton( bottomRectInput );
          DrawDumpButton( dumpRect );

          if ( _lastImportantMessage != null)
          {
            bottomRectInput.x += (modeButtonWidth + GUI.skin.button.margin.right);
            bottomRectInput.width = Screen.width - modeButtonWidth;
            _lastImportantMessage.Draw( bottomRectInput, false, false, true );
          }
        }
        else if ( mode == WindowMode.Mini )
        { 

          #region Render important popup

          if ( _lastImportantMessage != null )
          {
            float h = 0;
            float w = bottomRectInput.width;
            // Layout is used only to measure here: h starts at 0 and ends as the message height,
            // and w grows from the button width to the message width.
            _lastImportantMessage.Layout( ref h, ref w, false );
            _lastImportantMessage.Draw( new Rect( _styleItemMessage.padding.left, 
                                                  bottomRectInput.y - h, 
                                                  w, 
                                                  h ), 
                                        false, 
                                        true, 
                                        true );
          }

          #endregion

          // Moves the corner block up eight more rows, so its first message starts ten rows above
          // the bottom and newer messages sit highest.
          bottomRectDiag.y -= (8 * shiftHeight);

          bool drawShadow = true;

          DrawFilteredCornerBlock( bottomRectDiag, 8, drawShadow );
          DrawInputRow( 
                        new Rect ( 0f, 
                                    Screen.height - (shiftHeight * 1), 
                                    Screen.width * 0.35f, 
                                    shiftHeight ), 
                        false );
        }

        #endregion
      }  

      /// <summary>
      /// Names the control before drawing it so focus checks can find it. Pending text replaces the
      /// field's value once, and the caret moves to the end if the field has focus, so recalled
      /// history is edited from its end.
      /// </summary>
      private void DrawInputBox( Rect rect )
      {
        GUI.SetNextControlName( InputBoxName );

        if ( nextInputString != null )
        {
          inputString = GUI.TextField( rect, nextInputString );
          nextInputString = null;
          if ( InputBoxName.Equals( GUI.GetNameOfFocusedControl() ) )
          {
            ((TextEditor) GUIUtility.GetStateObject( typeof( TextEditor ), GUIUtility.keyboardControl )).MoveTextEnd();
          }
        }
        else
        {
          inputString = GUI.TextField( rect, inputString );
        }
      }

      /// <summary>
      /// Splits the row into halves: the prediction label on top, and below it the mode button, the
      /// text field and, in window modes only, two buttons that change the window width by 0.1
      /// within 0.3 and 0.8.
      /// </summary>
      private void DrawInputRow( Rect rect, bool isWindow )
      {
        float fullHeight = (rect.height * 0.5f);

        float LabelHeight = fullHeight;
        float InputHeight = fullHeight;

        Color defaultColor = GUI.color;

        GUI.color = Color.white;
        GUI.Label( new Rect( rect.x + modeButtonWidth, 
                             rect.y, 
                             rect.width - modeButtonWidth * 3, 
                             LabelHeight ), 
                   inputPrediction );

        GUI.color = defaultColor;

        DrawModeButton( new Rect( rect.x, 
                                  rect.y + InputHeight, 
                                  modeButtonWidth, 
                                  fullHeight ) );

        DrawInputBox( new Rect ( rect.x + modeButtonWidth, 
                                 rect.y + InputHeight, 
                                 rect.width - modeButtonWidth*3, 
                                 fullHeight ) );

        if ( isWindow )
        {
          if ( GUI.Button( new Rect( rect.x + rect.width - modeButtonWidth * 2, 
                                     rect.y + InputHeight, 
                                     modeButtonWidth, 
                                     fullHeight ), 
                                     "<" ) )
          {
            windowWidthPercent = Mathf.Max( 0.3f, windowWidthPercent - 0.1f );
          }
          if ( GUI.Button( new Rect( rect.x + rect.width - modeButtonWidth, 
                                     rect.y + InputHeight, 
                                     modeButtonWidth, 
                                     fullHeight ), 
                                     ">" ) )
          {
            windowWidthPercent = Mathf.Min( 0.8f, windowWidthPercent + 0.1f );
          }
        }
      }


      #endregion


      #region STATIC FUNCTIONS

      /// <summary>
      /// Clears every PlayerPrefs key, which includes the saved command history and the stored
      /// unlock state.
      /// </summary>
      [ScriptBinding]
      public static void DeletePlayerPrefs()
      {
            PlayerPrefs.DeleteAll();
            logger.Log( "DeletePlayerPrefs" );
      }

      /// <summary>
      /// Only flags a dump, picked up by the next Update; with now set it starts the coroutine
      /// during this call instead. Does nothing without an instance.
      /// </summary>
      [ScriptBinding]
      public static void Dump( bool now = false )
      {
        if ( LazySingletonBehavior<DebugConsole>._instance != null )
        {
          logger.Log( "ScreenCapture and ConsoleLog saving to DumpBox" );

          LazySingletonBehavior<DebugConsole>._instance.needsDump = true;
          if ( now )
            LazySingletonBehavior<DebugConsole>._instance._Dump();
        }
      }
      #endregion

      #region PUBLIC MEMBERS
      /// <summary>
      /// Uses the level's configured color.
      /// </summary>
      public void LogMessage( string channel, string text, LogLevel level )
      {
        LogMessage( channel, text, level, LevelColor( level ) );
      }

      /// <summary>
      /// Stores one message: below recordThreshold it is dropped, else the oldest messages are
      /// removed until there is room. Errors always become the important message; a warning does so
      /// only when none is set or the current one's level is at most Warning. Either updates the
      /// count label.
      /// </summary>
      public void LogMessage( string channel, string text, LogLevel level, Color color )
      {
        // trim down to max we record
        if ( level < recordThreshold )
          return;
        while ( messages.Count >= displayMaxLines )
          messages.RemoveAt( 0 );

        Message message = new Message( channel, level, text, color );

        if ( level == LogLevel.Error )
        {
          ++_errorCount;
          _lastImportantMessage = message;
          _importantCountStr = _errorCount.ToString();
          windowTitleDirty = true;
        }
        else if ( level == LogLevel.Warning )
        {
          ++_warnCount;
          if ( _lastImportantMessage == null || _lastImportantMessage.level <= level )
          {
            _lastImportantMessage = message;
            _importantCountStr = _warnCount.ToString();
          }
          windowTitleDirty = true;
        }
        messages.Add( message );

        // update scroll position so it sticks to the bottom, unless we ask it not to
        // by scrolling up
        if ( logScrollLocked )
          logScrollPos.y = float.MaxValue;
      }

      /// <summary>
      /// Empties the list and resets the counters and the important message; the title is rebuilt
      /// on the next window draw.
      /// </summary>
      public void ClearLog()
      {
        messages.Clear();
        _errorCount = 0;
        _warnCount = 0;
        _lastImportantMessage = null;
        windowTitleDirty = true;
      }

      /// <summary>
      /// Maps levels to the configured colors; any other level is drawn white.
      /// </summary>
      public Color LevelColor(LogLevel level)
      {
        switch (level)
        {
          case LogLevel.Debug:
              return colorForDebug;
          case LogLevel.Log:
              return colorForInfo;
          case LogLevel.Warning:
              return colorForWarnings;
          case LogLevel.Error:
              return colorForErrors;
          default:
              return UnityEngine.Color.white;
        }
      }

      /// <summary>
      /// One stored log line with cached GUI content and cached measured size; Layout sets lastY
      /// and wasVisible each pass and Draw reads them.
      /// </summary>
      public class Message
      {
        public LogLevel level;
        public string fullText;
        public string richText;
        public string channelText;

        public GUIContent message;
        public GUIContent fullMessage;
        public GUIContent logName;
        private bool isRectValid = false;

        public float lastY = 0f;
        public float width = 0f;
        public float height = 0f;
        public bool wasVisible = false;

        public Color color;

        public
        Message( string logName, LogLevel level, string message, Color color )
        {
          // Trailing whitespace and newlines are trimmed before the text is measured or stored.
          fullText = message.TrimEnd();
          channelText = logName;
          richText = "<color=#" + ColorToHex( color ) + ">" + fullText + "</color>";
          this.level = level;
          this.isRectValid = false;
          this.lastY  = 0f;
          this.width  = 0f;
          this.height = 0f;
          this.wasVisible = false;
          this.logName = new GUIContent( logName );
          // The short form shows only the first line, while the full text stays available as the
          // tooltip.
          this.message = new GUIContent( FirstLine( fullText ), fullText );
          this.fullMessage = new GUIContent( fullText, fullText );
          this.color = color;
        }

        /// <summary>
        /// Returns the text up to the first newline: "a\nb" gives "a", text without a newline is
        /// returned whole, and null or empty gives an empty string.
        /// </summary>
        static string FirstLine ( string str )
        {
          if ( String.IsNullOrEmpty( str ) )
            return string.Empty;

          int idx = str.IndexOf( '\n' );

          if ( idx < 0 )
            return str;

          return str.Substring( 0, idx );
        }

        /// <summary>
        /// Size is measured once from the full text with the message style and then reused. Each
        /// call places the message at the running y plus the top margin and advances y by its
        /// height and vertical margin, while widening maxWidth when this message is wider.
        /// </summary>
        public 
        void Layout( ref float y, ref float maxWidth, bool drawChannel )
        {
          if ( !this.isRectValid )
          {
            GUIContent sizeTestTarget = fullMessage;

            Vector2 sizeVec  = _styleItemMessage.CalcSize( sizeTestTarget );
            this.width  = sizeVec.x + _styleItemMessage.padding.horizontal;
            this.height = sizeVec.y + _styleItemMessage.padding.vertical;
            this.isRectValid = true;
          }

          this.lastY   = y + _styleItemMessage.margin.top;
          y           += this.height + _styleItemMessage.margin.vertical;

          // Adds the fixed channel column width when channels are drawn, so the scroll view is
          // wide enough for both parts.
          maxWidth = Mathf.Max( maxWidth, this.width + 
              (drawChannel ? _styleItemChannel.fixedWidth : 0.0f) );
        }

        /// <summary>
        /// Color converts to Color32 byte channels, and alpha is always written as ff; red (1,0,0)
        /// gives "FF0000ff".
        /// </summary>
        public string ColorToHex(Color32 color)
        {
          string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + "ff";
          return hex;
        }
               
        /// <summary>
        /// Draws the full text at the y from the last Layout across the given width.
        /// </summary>
        public 
        void Draw( float maxWidth, bool drawChannel )
        {
          Draw( logName, 
                fullMessage,
                color, 
                drawChannel, 
                new Rect( 0f, this.lastY, maxWidth, height ) );
        }

        /// <summary>
        /// Chooses between the full text and the first line, and between the message color and
        /// black for shadows.
        /// </summary>
        public
        void Draw( Rect rect, bool drawChannel, bool drawFullMessage, bool useColor )
        {
          Draw( logName,
                drawFullMessage ? fullMessage : message,
                useColor ? color : Color.black, 
                drawChannel,
                rect );
        }
        
        /// <summary>
        /// Sets GUI.color for the label, puts the channel in its fixed-width column when requested
        /// with the message inset by padding after it, and restores the previous color afterward.
        /// </summary>
        public static
        void Draw( GUIContent channel, GUIContent message, Color color, bool drawChannel, Rect rect )
        {
          Color oldColor = GUI.color;
          GUI.color = color;
            if ( drawChannel )
            {
              GUI.Label( new Rect( rect.x + 0, 
                                        rect.y, 
                                        _styleItemChannel.fixedWidth, 
                                        rect.height ), 
                              channel, 
                              _styleItemChannel );

              GUI.Label( RectPlusOffset( new Rect( rect.x + _styleItemChannel.fixedWidth, 
                                                   rect.y, 
                                                   rect.width - _styleItemChannel.fixedWidth, 
                                                   rect.height ), 
                                         _styleItemMessage.padding ), 
                              message,
                              _styleItemMessage );
            }
            else
            {
              GUI.Label( RectPlusOffset( rect, 
                                         _styleItemMessage.padding ), 
                              message, 
                              _styleItemMessage );
            }
          GUI.color = oldColor;
        }

        /// <summary>
        /// Tests only the vertical position, inclusive at both ends, against the last layout;
        /// messages not shown in the last pass never match.
        /// </summary>
        public bool Contains(Vector2 pos)
        {
            if ( !wasVisible )
              return false;

            float mag = pos.y;
            return mag >= lastY && mag <= lastY + height;
        }


        /// <summary>
        /// Formats the line as channel, bracketed level and full text, separated by tabs.
        /// </summary>
        public string FullItemText
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                builder.Append(logName.text);
                builder.Append('\t');
                builder.Append('[');
                builder.Append( FormatHelper.ToString(level));
                builder.Append(']');
                builder.Append('\t');
                builder.Append(fullText);
                return builder.ToString();
            }
        }
      }
      #endregion

      #region INTERNAL IMPLEMENTATION
      /// <summary>
      /// Writes newest first, one line per message at or above the threshold, with the level
      /// right-aligned in five characters before the text.
      /// </summary>
      void WriteLogString( TextWriter writer, LogLevel threshold )
      {
        for ( int i = messages.Count - 1; i >= 0; --i )
        {
          Message message = messages[i];
          if ( message.level >=  threshold )
          {
            writer.WriteLine( string.Format( "{0,5} {1}", FormatHelper.ToString( message.level ), message.fullText ) );
          }
        }
      }

      /// <summary>
      /// Runs one command line: blank input returns false; otherwise the first word is lower-cased,
      /// the line is echoed in the input color and evaluated. Failures log the innermost exception
      /// and return false.
      /// </summary>
      bool EvalInputString( string inputString )
      {
        if ( inputString == null || inputString.Trim().Length == 0 )
          return false;

        // hax to make the first word lowercase, but keep the rest unaltered
        int firstSpace = inputString.IndexOf( ' ' );
        // "Console.Clear Foo" becomes "console.clear Foo"; a line without a space is passed
        // unchanged.
        if ( firstSpace >= 0 && firstSpace < inputString.Length )
        {
          inputString = inputString.Substring( 0, firstSpace ).ToLower() +
                        inputString.Substring( firstSpace );
        }

        
        try
        {
          if ( scriptEngine == null )
            throw new NullReferenceException( "scriptEngine has not been initialized" );

          Log( "] " + inputString, colorForInput );
          scriptEngine.Eval( inputString );
          return true;
        }
        catch (Exception e)
        {
          // Engine calls may wrap the real error in outer exceptions, so the innermost one is
          // reported.
          while ( e.InnerException != null )
          {
            e = e.InnerException;
          }
          logger.LogError( "Error invoking command: " + inputString + ": " + e.Message + "\n\t" + e );
          return false;
        }
      }

      /// <summary>
      /// True only on the frame Return goes down while left Command or left Control and either
      /// Shift are held.
      /// </summary>
      bool UnlockCodeEntryInputEntered()
      {
        if ( Input.GetKey( KeyCode.LeftCommand ) || Input.GetKey( KeyCode.LeftControl ) )
        {
          if ( Input.GetKey( KeyCode.LeftShift ) || Input.GetKey( KeyCode.RightShift ) )
          {
            if ( Input.GetKeyDown( KeyCode.Return ) )
            {
              return true;
            }
          }
        }
        return false;
      }

      /// <summary>
      /// Opens a one-second window in which a second press of the chord enables code entry. The
      /// first yield skips the current frame, whose key-down already started this coroutine; if the
      /// time runs out, the timer returns to idle.
      /// </summary>
      IEnumerator TryEnableUnlockCodeEntry()
      {
        unlockResetCurrent = 0f;
        yield return null;
        while ( unlockResetCurrent < enterUnlockResetDelay )
        {
          if ( this.UnlockCodeEntryInputEntered() )
          {
            scanForUnlockCode = true;
            secretCodeBuffer = "";

            logger.Log( "::-->> DEBUG COMMANDS UNLOCK CODE AWAITING INPUT" );
            
            // unlockResetCurrent is left at its current value, so ScanForUnlockCode eats the next
            // key press.
            yield break;
          }
          
          unlockResetCurrent += Time.deltaTime;
          yield return null;
        }

        if ( !scanForUnlockCode )
        {
          unlockResetCurrent = -1f;
          logger.Log( "::-->> FAILED TO ENTER DEBUG COMMANDS UNLOCK CODE ENTRY MODE" );
        }
      }

      /// <summary>
      /// While collecting the code, each key-down is consumed: characters build the lower-case
      /// buffer, Backspace shortens it, Escape clears it and Shift+Escape leaves entry, and Return
      /// compares it with the code. Returns false while locked so OnGUI stops; otherwise the chord
      /// starts the unlock window when idle.
      /// </summary>
      bool ScanForUnlockCode()
      {
        if ( scanForUnlockCode )
        {
          Event current = Event.current;
          if ( current != null )
          {
            if ( current.isKey && current.type == EventType.KeyDown )
            {
              // eat input coming in on the reset second
              if ( unlockResetCurrent >= 0f )
              {
                unlockResetCurrent = -1f;
                current.Use();
              }
              else
              {
                if (current.character != '\0')
                {
                  secretCodeBuffer += current.character.ToString().ToLowerInvariant();
                  logger.Log( "::-->> " + secretCodeBuffer);
                }
                else if (current.keyCode == KeyCode.Backspace)
                {
                  if ( secretCodeBuffer.Length > 1 )
                  {
                    secretCodeBuffer = secretCodeBuffer.Substring(0, secretCodeBuffer.Length - 2);
                    logger.Log( "::-->> " + secretCodeBuffer);
                  }
                  else
                  {
                    secretCodeBuffer = "";
                    logger.Log( "::-->> CURRENT ENTRY CLEAR - JUST TRY AGAIN" );
                  }
                }
                else if ( current.keyCode == KeyCode.Escape)
                {
                  secretCodeBuffer = "";
                  if ( current.shift )
                  {
                    logger.Log( "::-->> DEBUG COMMANDS UNLOCK CODE CLOSING INPUT" );
                    scanForUnlockCode = false;
                  }
                  else
                  {
                    logger.Log( "::-->> CURRENT ENTRY CLEARED" );
                  }
                }
                else if ( current.keyCode == KeyCode.KeypadEnter || current.keyCode == KeyCode.Return )
                {
                  // A match unlocks for this session and stores 1 under the pref key Initialize
                  // reads, so later runs start unlocked.
                  if ( secretCodeBuffer == DEBUG_UNLOCK_CODE )
                  {
                    logger.Log( "::-->> DEBUG COMMANDS UNLOCKED" );
                    DebugCommandsUnlocked = true;
                    PlayerPrefs.SetInt(kSTORED_UNLOCK_STATE, 1 );
                    scanForUnlockCode = false;
                  }
                  else
                  {
                    logger.Log( "::-->> INCORRECT DEBUG COMMANDS UNLOCK CODE ENTERED: " + secretCodeBuffer );
                  }
                  // reset
                  secretCodeBuffer = "";
                }
                current.Use();
              }
            }
          }

          // Returning the unlock state means OnGUI skips all other drawing and key handling while
          // code entry is active and still locked.
          return DebugCommandsUnlocked;
        }
        else
        {
          if ( unlockResetCurrent < 0f && UnlockCodeEntryInputEntered() )
          {
            // one time frame reset
            StartCoroutine( TryEnableUnlockCodeEntry() );
          }
        }

        return true;
      }

      /// <summary>
      /// Checks a key code against each row of inclusive bounds; Length / 2 is the row count
      /// because each row holds two values.
      /// </summary>
      bool ValidPasswordCharacter( KeyCode code )
      {
        int icode = (int) code;

        for ( int i = 0; i < validKeyCodeRanges.Length / 2; ++i )
        {
          if ( icode >= validKeyCodeRanges[i, 0] && icode <= validKeyCodeRanges[i, 1] )
          {
            return true;
          }
        }

        return false;
      }

      /// <summary>
      /// Deletes only the stored unlock state; DebugCommandsUnlocked stays as it is for the running
      /// session, so the lock takes effect on the next Initialize.
      /// </summary>
      [ScriptBinding]
      public static void Lock()
      {
        PlayerPrefs.DeleteKey( kSTORED_UNLOCK_STATE );
      }

      #endregion

      /// <summary>
      /// Name used to build one dump path, passed with that path to OnDumpFile handlers.
      /// </summary>
      const string yourFilenameToReplace = "XXX_YourFile_XXX";
      /// <summary>
      /// Does nothing on Android and iOS. Elsewhere it copies the tail of Unity's own log file for
      /// the platform into the dump folder, writes every console message, then raises OnDumpFile;
      /// failures in the Unity-log copy are logged, while errors writing the console file are not
      /// caught.
      /// </summary>
      public void BackupLogs( bool writeUnityLog, bool writeConsoleLog )
      {
       if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
       {
          return;
       }

       string fullGenericPath = Debugging.DebugUtil.GetFullPathForDumpBoxFilename( "LogFile", ".txt" );
       string fullConsolePath = Debugging.DebugUtil.GetFullPathForDumpBoxFilename("Console.txt", ".txt");
       string fullHtmlPath    = Debugging.DebugUtil.GetFullPathForDumpBoxFilename( yourFilenameToReplace, ".txt" );

        int maxLinesnewStringLogContents = DumpMaxLines;

        Debugging.DebugUtil.CreateDirectory( fullGenericPath );
        Debugging.DebugUtil.CreateDirectory( fullConsolePath );

        if ( writeUnityLog && maxLinesnewStringLogContents > 0 )
        {
          string logFilename = "";

          // The personal folder with "Documents" removed serves as the home directory for the
          // macOS log paths.
          string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
          if ( documentsPath.Contains( "Documents" ) )
          {
            documentsPath = documentsPath.Replace( "Documents", "" );
          }

          // Falls back to an empty string when the variable is not set, so Path.Combine still gets
          // a non-null argument.
          string localAppDataPath = Environment.GetEnvironmentVariable("LOCALAPPDATA") ?? "";

          try
          {
            if ( Application.platform == RuntimePlatform.WindowsEditor )
            {
              logFilename = Path.Combine( localAppDataPath, "Unity/Editor/" );
              logFilename = Path.Combine( logFilename, "Editor.log" );
            }
            else if ( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.LinuxPlayer )
            {
              string filename = Application.platform == RuntimePlatform.WindowsPlayer ? "txt" : "log";
              string logFile = "output_log." + filename;
              logFilename = Path.Combine( Application.persistentDataPath, logFile );
              if ( string.IsNullOrEmpty( logFilename ) )
              {
                logger.LogError( "Cannot find " + logFile);
                return;
              }
            }
            else if ( Application.platform == RuntimePlatform.OSXEditor )
            {
              logFilename = Path.Combine( documentsPath, "Library/Logs/Unity/" );
              logFilename = Path.Combine( logFilename, "Editor.log" );
            }
            else if ( Application.platform == RuntimePlatform.OSXPlayer )
            {
              logFilename = Path.Combine( documentsPath, "Library/Logs/Unity/" );
              logFilename = Path.Combine( logFilename, "Player.log" );
            }
            else
            {
              logger.LogError("no output");
              return;
            }

            int numLines = 0;
            // The first pass only counts lines, up to 100000, so the second pass knows where the
            // kept tail begins; FileShare.ReadWrite lets the file be read while Unity keeps
            // writing to it.
            using ( StreamReader reader = new StreamReader( File.Open( logFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) ) )
            {
              while ( !reader.EndOfStream && numLines < 100000 )
              {
                reader.ReadLine();
                numLines++;
              }
            }

            // this limits the data to save so no huge files created
            using ( StreamReader sr = new StreamReader( File.Open( logFilename, FileMode.Open, FileAccess.Read,  FileShare.ReadWrite ) ) )
            {
              using ( StreamWriter writer = new StreamWriter( fullGenericPath, false ) )
              {
                int i = 0;
                while ( ! sr.EndOfStream  && i < 100000 )
                {
                  string logLine = sr.ReadLine();
                  i++;
                  if ( i > (numLines - maxLinesnewStringLogContents))
                    writer.WriteLine( logLine );
                }
              }
            }
            dumpSuccessString = "UnityLog saved as " + fullGenericPath;
            logger.LogWarning( dumpSuccessString );
          }
          catch ( Exception ex )
          {
            // file probably does not exist
            logger.LogError( "Backup Log Error" + ex.ToString() );
          }
        }

        if ( writeConsoleLog )
        {
          logger.LogWarning( "WriteConsoleLog " + fullConsolePath );
          using ( StreamWriter writer = new StreamWriter( fullConsolePath ) )
          {
            // Debug is passed as the threshold, so messages at Debug level and above are written.
            WriteLogString( writer, LogLevel.Debug );
          }
        }

        OnDumpFile( fullHtmlPath, yourFilenameToReplace );
      }

      /// <summary>
      /// Builds a dump-folder path for a PNG and asks Unity to capture the screen there;
      /// Path.Combine returns the second path unchanged when it is already rooted. Unity writes the
      /// file at the end of the frame, not during this call.
      /// </summary>
      public static void ScreenCapture()
      {
        string GenericPath = Debugging.DebugUtil.GetFullPathForDumpBoxFilename("Capture", ".png");
        Debugging.DebugUtil.CreateDirectory(GenericPath);
        string fullPath = Path.Combine(Directory.GetCurrentDirectory(), GenericPath);

        UnityEngine.ScreenCapture.CaptureScreenshot(fullPath);
        logger.Log("Capture saved as " + fullPath);
      }


    }
  }
