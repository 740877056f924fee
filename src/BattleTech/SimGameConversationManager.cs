using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using BattleTech.UI;

using UnityEngine;
using ZENVORIA;
using ZENVORIA.Util;

using TScript;
using isogame;

using DG.Tweening;

namespace BattleTech {
	public class SimGameConversationManager {
		private Conversation thisConvoDef;
		
		public const string ConversationImagePrefx = "uixTxrConv_";
		
		public struct ResponseData {
			public ConversationLink link;
			public int index;
			public bool isEnabled;

			public ResponseData( ConversationLink _link, int _index, bool _isEnabled ) {
				this.link = _link;
				this.index = _index;
				this.isEnabled = _isEnabled;
			}
		}

		public bool IsOn { get { return this.isOn; } }
		
		public const float FADE_WAIT_TIME = 0.5f;
		public const float START_WAIT_TIME = 3.5f;
		public const float TELETYPE_SPEED = 0.02f;

		private bool isOn = false;
		
		private SimGameInterruptManager.ConversationEntry thisEntry;

		private SimGameState Sim;
		private ConversationNode currentNode;
		private ConversationLink currentLink;
		private ConversationState thisState;
		private List<ConversationNode> previousNodes = new List<ConversationNode>();
		private List<string> onlyOnceLinks = new List<string>();
		private List<ResponseData> responseData = new List<ResponseData>();

		private bool waitForContinue = false;
		private int linkToAutoFollow = -1;
		private bool isAnimating = false;
		private string cachedText;

		private string simgameCharId = "";

		private CastDef thisSpeaker;
		private bool isGroupConvo;
		private SimGameState.SimGameCharacterType? cameraLockedCharacter;

		private DropshipMenuType exitDropshipLocation;
		private string exitDropshipSubLocation;

		public string audioEventDefID = "audioeventdef_GroupConvos";

		private static ShadowrunSerializer ser = new ShadowrunSerializer();

		public SimGameConversationManager( SimGameState state ) {
			this.Sim = state;
		}

		static public Conversation LoadConversationFromStream( SerializationStream stream ) {
			return LoadConversationFromBytes( stream.bytes );
		}

		static public Conversation LoadConversationFromBytes( byte[] bytes ) {

			// A null buffer gives null, and so does data that does not deserialize as a
			// Conversation, because of the as cast.
			if ( bytes == null ) {
				return null;
			}

			Conversation data;
			using ( Stream memoryStream = new MemoryStream( bytes ) ) {
				data = ser.Deserialize( memoryStream, null, typeof( Conversation ) ) as Conversation;
			}

			return data;
		}
		
		static public ConversationSpeakerList LoadSpeakerListFromStream( SerializationStream stream ) {
			ConversationSpeakerList data;

			byte[] rawBytes = stream.bytes;
			if ( rawBytes == null ) {
				return null;
			}

			using ( Stream memoryStream = new MemoryStream( rawBytes ) ) {
				data = ser.Deserialize( memoryStream, null, typeof( ConversationSpeakerList ) ) as ConversationSpeakerList;
			}

			return data;
		}

		// All control logic should be called from the main game thread.
		public void StartConversation( SimGameInterruptManager.ConversationEntry entry ) {
			this.thisEntry = entry;
			List<object> parameters = entry.parameters;

			DropshipMenuType exitDropship = DropshipMenuType.INVALID_UNSET;
			string subLocation = null;

			// Parameter layout: [0] Conversation, [1] header, [2] subheader, [3] CastDef, [4] bool
			// group flag, and optionally [5] exit dropship and [6] sub-location. Fewer than five
			// entries throws, and [4] must be a boxed bool or the unboxing cast throws.
			if ( parameters.Count >= 6 ) {
				exitDropship = (DropshipMenuType)parameters[5];
			}
			if ( parameters.Count >= 7 ) {
				subLocation = parameters[6] as string;
			}
			this.StartConversation(
				parameters[0] as Conversation,
				parameters[1] as string,
				parameters[2] as string,
				parameters[3] as CastDef,
				(bool)parameters[4],
				exitDropship,
				subLocation
			);
		}

		public void StartConversation( Conversation convoDef, string groupConversationHeader, string groupConversationSubHeader = null, CastDef speaker = null, bool isGroupConvo = true, DropshipMenuType exitLocation = DropshipMenuType.INVALID_UNSET, string exitSubLocation = null ) {
			// Make sure we have something to actually show
			if ( convoDef == null ) {
				return;
			}

			// Load the group conversation music
			AudioEventManager.LoadAudioEventDef( audioEventDefID );
			AudioEventManager.StoreMusicState();

			if ( speaker == null ) {
				speaker = new CastDef();
			}

			this.isOn = true;
			this.isGroupConvo = isGroupConvo;

			this.thisConvoDef = convoDef;
			this.thisSpeaker = speaker;

			this.currentNode = null;
			this.currentLink = null;
			this.previousNodes.Clear();

			this.exitDropshipLocation = exitLocation;
			this.exitDropshipSubLocation = exitSubLocation;

			// There is always an root node for Conversation.
			// It's included as the first node for backwards-compat reasons
			// BUT - bad bot. When a new Conversation is made, it will get an Outcome as the first node.
			// To support legacy Conversations, we'll make a conversation node to hold the root nodes.
			ConversationNode rootNode = new ConversationNode();
			rootNode.index = -1;
			// Make a conversation node out of the roots, so we can pass it into EvaluateNode
			for ( int i = 0; i < thisConvoDef.roots.Count; i++ ) {
				rootNode.branches.Add( thisConvoDef.roots[i] );
			}
			this.currentNode = rootNode;
			this.previousNodes.Clear();
			this.thisState = ConversationState.NODE;
			bool autoFollow = false;
			bool choiceMade = EvaluateNode( this.currentNode, out autoFollow );
			// Evaluate might have evaluated to true - check to see if there are any valid go-tos
			if ( autoFollow && choiceMade ) {
				this.EndConversation();
				return;
			}

			// A group conversation with an empty header skips the briefing fade and starts
			// immediately, without the one-on-one map fade.
			if ( isGroupConvo && !string.IsNullOrEmpty( groupConversationHeader ) ) {
				// send the dropship to the meeting
				this.Sim.SetSimRoomState( DropshipLocation.NONE );

				UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
				// The screen goes black and input is blocked until the coroutine has moved the
				// room and shown the title.
				uiManager.FaderController.SetFaderColor(
					uiManager.UILookAndColorConstants.FadeToBlack, 
					UIManagerFader.FadePosition.FadeInBack, 
					UIManagerRootType.PopupRoot, 
					true
				);
				uiManager.FaderController.SetBlocking( UIManagerRootType.PopupRoot, true );

				// wait for the dropship to get there... then show convo
				LazySingletonBehavior<UnityGameInstance>.Instance.StartCoroutine( this.WaitForFadeStart( groupConversationHeader, groupConversationSubHeader, rootNode, speaker ) );
			}
			else {
				if ( !isGroupConvo ) {
					UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
					uiManager.FaderController.SetFaderColor(
						uiManager.UILookAndColorConstants.FadeToClear, 
						UIManagerFader.FadePosition.FadeInBack, 
						UIManagerRootType.PopupRoot, 
						true
					);
					uiManager.FaderController.SetBlocking( UIManagerRootType.PopupRoot, true );

					//fade out the map while in 1-on-1.
					uiManager.FadeUICanvasGroup( 0f, 0.25f );
				}

				// show things right away
				this.ShowNodeText( rootNode );
			}
		}

		public void BeginCharacterConversation( SimGameState.SimGameCharacterType character ) {
			Conversation conversationDef = null;
			// check to make sure it is one of the simgame character types
			if ( character == SimGameState.SimGameCharacterType.ALEXANDER ||
				 character == SimGameState.SimGameCharacterType.DARIUS ||
				 character == SimGameState.SimGameCharacterType.KAMEA ||
				 character == SimGameState.SimGameCharacterType.YANG ||
				 character == SimGameState.SimGameCharacterType.SUMIRE ||
				 character == SimGameState.SimGameCharacterType.FARAH ) {
				
				// look up the character in the conversation list
				string conversationDefId = Sim._conversationList[character].ToString();
				conversationDef = Sim.DataManager.SimGameConversations.Get( conversationDefId );

				// Kept so EndConversation can play the matching completion bark.
				this.simgameCharId = character.ToString().ToLowerInvariant();
				string eventName = string.Format( "charinteract_{0}", simgameCharId );
				AudioEventManager.PlayAudioEvent( "audioeventdef_simgame_vo_barks", eventName );
			}

			this.StartConversation( conversationDef, "", null, null, false );
		}

		public bool OneOnOneDialogInterrupt() {
			// Group conversations are never interrupted here; the return value tells whether a
			// one-on-one talk was ended.
			bool result = false;
			if ( this.isOn && !this.isGroupConvo ) {
				this.EndConversation();
				result = true;
			}
			return result;
		}

		private IEnumerator WaitForFadeStart( string groupConversationHeader, string groupConversationSubHeader, ConversationNode root, CastDef speaker ) {
			yield return new WaitForSeconds( 1f );

			this.Sim.SetConferenceRoom( true );

			this.Sim.TitleOverlay.Show(
				groupConversationHeader,
				groupConversationSubHeader,
				this.Sim.Context,
				true,
				true,
				0f,
				5f,
				3f,
				SimGameConversationManager.TELETYPE_SPEED
			);

			// The first line appears 1 + 3.5 = 4.5 seconds after the conversation starts.
			yield return new WaitForSeconds( SimGameConversationManager.START_WAIT_TIME );ShowNodeText( root );
		}

		private void EndConversation() {
			this.isOn = false;

			this.thisConvoDef = null;
			this.currentNode = null;
			this.currentLink = null;
			this.cachedText = null;
			this.cameraLockedCharacter = null;
			this.previousNodes.Clear();
			bool completedConversation = false;
			// Only group conversations count as completed and update milestones. One-on-one talks
			// restore the map and the default camera instead.
			if ( this.isGroupConvo ) {
				this.Sim.SetConferenceRoom( false, this.exitDropshipLocation, this.exitDropshipSubLocation );
				completedConversation = true;
			}
			else {
				LazySingletonBehavior<UIManager>.Instance.FadeUICanvasGroup( 1f, 0.25f );
				this.Sim.CameraController.TransitionCamera( SimGameState.SimGameCharacterType.DEFAULT );

				if ( !string.IsNullOrEmpty( this.simgameCharId ) ) {
					string eventName = string.Format( "charinteract_{0}_complete", simgameCharId );
					AudioEventManager.PlayAudioEvent( "audioeventdef_simgame_vo_barks", eventName );
				}
			}

			this.simgameCharId = "";
			this.isGroupConvo = false;

			// Unload the group conversation music
			AudioEventManager.UnloadAudioEventDef( audioEventDefID );
			LazySingletonBehavior<UIManager>.Instance.ResetFader( UIManagerRootType.PopupRoot );
			// Pairs with StoreMusicState in StartConversation.
			AudioEventManager.RestoreMusicState();

			this.Sim.DialogPanel.Hide();
			// A null texture clears the holo screen for the next conversation.
			this.SetViewscreen( null );

			if ( completedConversation ) {
				this.Sim.UpdateMilestones();
			}

			// Complete() may lead to a new conversation being started on this manager, which
			// replaces thisEntry. The field is cleared only if it still holds the entry just
			// completed, so a newly started entry is kept.
			if ( thisEntry != null ) {
				SimGameInterruptManager.ConversationEntry tmp = thisEntry;
				this.thisEntry.Complete();
				if ( tmp == thisEntry ) {
					this.thisEntry = null;
				}
			}
		}

		/// <summary>
		/// Three outcomes. (false, autoFollow=false) means wait for the player to pick a response.
		/// (false, autoFollow=true) means an enabled link with empty response text was found, so
		/// follow it. (true, autoFollow=true) means no link is enabled, so the conversation ends; a
		/// node with no branches always ends this way. An enabled continue link wins even if an
		/// enabled response link comes before it, because it breaks out of the loop.
		/// </summary>
		private bool EvaluateNode( ConversationNode node, out bool autoFollow ) {
			// The return value of this method is if the caller needs to keep this state running for a while
			// (the evaluation has been found to be completed).
			// autoFollow is set to true if the conversation needs to continue to execute - if it's false,
			// the manager continues to wait for player input until we know how to proceed forwards
			bool evaluated = false;
			autoFollow = false;
			// For every branch this node has
			for ( int branchIdx = 0; branchIdx < node.branches.Count; branchIdx++ ) {
				// Get the link for it
				ConversationLink link = node.branches[branchIdx];

				// Evaluate link and see if it's enabled
				if ( EvaluateLink( link ) ) {
					// If it has no response text, go there immediately
					if ( link.responseText == "" ) {
						autoFollow = true;
						evaluated = true;
						break;
					}

					// If the link has response text, this node needs to wait for a response
					if ( link.responseText != "" ) {
						autoFollow = false;
						evaluated = true;
					}
				}
				// Invalid choice, if the node wants a response, make sure we wait for one
				else {
					if ( link.responseText != "" ) {
						autoFollow = false;
					}
				}
			}

			// If we didn't find something to execute, bail out of the conversation -
			// will auto-close when caller is done evaluating
			if ( !evaluated ) {
				autoFollow = true;
				return true;
			}

			return false;
		}

		private bool EvaluateLink( ConversationLink link ) {
			// First, make sure this link hasn't been consumed
			if ( link.onlyOnce && link.idRef != null && this.onlyOnceLinks.Contains( link.idRef.id ) ) {
				return false;
			}

			// Evaluate the conditions
			return TsEnvironment.Instance.evaluateConditionBlock( link.conditions );
		}

		public void EnableContinue() {
			this.waitForContinue = true;
		}

		public void DisableContinue() {
			this.waitForContinue = false;
		}

		public bool IsInputLocked() {
			return this.isAnimating;
		}

		public void Continue( bool auto ) {
			// Automatic advances bypass the input lock; only player clicks are blocked while a
			// response animates.
			if ( !auto && this.IsInputLocked() ) {
				return;
			}

			// If we're done, disable continue
			if ( this.waitForContinue ) {
				this.DisableContinue();
			}

			switch ( this.thisState ) {
				case ConversationState.NODE: {
						bool autoFollow = false;
						bool choiceMade = this.EvaluateNode( this.currentNode, out autoFollow );

						// ResolveNode scans branches the same way EvaluateNode does. When
						// autoFollow holds and no end was signalled, linkToAutoFollow is therefore
						// a valid branch index here.
						if ( autoFollow && this.ResolveNode( this.currentNode, choiceMade ) ) {
							this.DisableContinue();
							// linkToAutoFollow is reset before following, so a nested ResolveLink
							// starts clean.
							ConversationLink continueLink = this.currentNode.branches[this.linkToAutoFollow];
							this.linkToAutoFollow = -1;
							this.ResolveLink( continueLink );
						}
						break;
					}
				// ResponseRoutine sets this state and currentLink, so this path follows the link
				// the player chose.
				case ConversationState.RESPONSE: {
						// We got here like by an auto follow, AND we have a current link.
						// Lets follow it I guess.
						if ( this.currentLink != null ) {
							this.ResolveLink( this.currentLink );
						}
						break;
					}
			}
		}

		/// <summary>
		/// Returns false only when forceEnd has already ended the conversation.
		/// </summary>
		private bool ResolveNode( ConversationNode node, bool forceEnd = false ) {
			if ( forceEnd ) {
				this.EndConversation();
				return false;
			}
			this.responseData.Clear();

			// Keypad and string-input nodes get no responses and leave linkToAutoFollow unchanged.
			if ( node.nodeType != ConversationNodeType.tKeypad && node.nodeType != ConversationNodeType.tInputString ) {
				this.linkToAutoFollow = -1;

				List<ResponseData> avaliableResponses = new List<ResponseData>();
				// For every branch this node has
				for ( int branchIdx = 0; branchIdx < node.branches.Count; branchIdx++ ) {
					ConversationLink link = node.branches[branchIdx];

					// Evaluate link and see if it's enabled
					if ( EvaluateLink( link ) ) {
						// If it has no response text, go there immediately
						if ( link.responseText == "" ) {
							this.linkToAutoFollow = branchIdx;
							break;
						}

						// If the link has actual respose text, we can force the response
						if ( link.responseText != "" ) {
							avaliableResponses.Add( new ResponseData( link, branchIdx, true ) );
						}
					}
					// Invalid choice, if it's just a continue, don't show it
					else {
						if ( link.responseText != "" ) {
							avaliableResponses.Add( new ResponseData( link, branchIdx, false ) );
						}
					}
				}

				// If we didn't find an autofollow link, display choices where we can
				if ( this.linkToAutoFollow == -1 ) {
					for ( int choiceIdx = 0; choiceIdx < avaliableResponses.Count; choiceIdx++ ) {
						ResponseData responseData = avaliableResponses[choiceIdx];
						if ( responseData.isEnabled || !responseData.link.hideIfUnavailable ) {
							this.responseData.Add( responseData );
						}
					}
				}
			} else {
				Debug.LogError( "We're not supporting input or keypad data... yet" );
			}

			// Return true or false, see if we're waiting on input or we just displayed final node
			return true;
		}

		private void DoNodeActions( ConversationNode node ) {
			// Don't recycle action nodes to make sure callbacks don't overlay
			List<TsNode> actionList = new List<TsNode>();
			if ( node.actions != null) {
				for ( int i = 0; i < node.actions.ops.Count; i++ ) {
					TsCall tsc = node.actions.ops[i];
					TsNode tsn = TsEnvironment.Instance.createNodeFromTsCall( tsc );
					actionList.Add( tsn );
				}
				TsEnvironment.Instance.executeActionList( actionList, new GenericArgs( this.thisSpeaker, this.thisSpeaker ) );
			}
		}

		private void DoLinkActions( ConversationLink link ) {
			// Don't recycle action nodes to make sure callbacks don't overlay
			List<TsNode> actionList = new List<TsNode>();
			if ( link.actions != null ) {
				for ( int i = 0; i < link.actions.ops.Count; i++ ) {
					TsCall tsc = link.actions.ops[i];
					TsNode tsn = TsEnvironment.Instance.createNodeFromTsCall( tsc );
					actionList.Add( tsn );
				}
				TsEnvironment.Instance.executeActionList( actionList, new GenericArgs( this.thisSpeaker, this.thisSpeaker ) );
			}
		}

		private bool ResolveLink( ConversationLink link ) {
			// Perform link actions
			this.DoLinkActions( link );

			// If we're only once and have no ID reference, you done goofed
			if ( link.onlyOnce && link.idRef != null ) {
				// Only links with an idRef are ever consumed. An onlyOnce link without one can be
				// taken any number of times.
				this.onlyOnceLinks.Add( link.idRef.id );
			}

			// Check to see our index referneces a valid node
			if ( link.nextNodeIndex >= 0 && link.nextNodeIndex < this.thisConvoDef.nodes.Count ) {
				ConversationNode nextNode = this.thisConvoDef.nodes[link.nextNodeIndex];

				// Check to see if we're a node we're already back in
				int previousNodeIndex = -1;
				for ( int prevNode = this.previousNodes.Count - 1; prevNode >= 0; prevNode-- ) {
					if ( this.previousNodes[prevNode].index == nextNode.index ) {
						previousNodeIndex = prevNode;
						break;
					}
				}
				// If we've seen this node before
				if ( previousNodeIndex >= 0 ) {
					// Remove it and everything up the chain (we're basically running backwards in the story)
					for ( int removeNode = this.previousNodes.Count - 1; removeNode >= previousNodeIndex; removeNode-- ) {
						this.previousNodes.RemoveAt( removeNode );
					}
				}
				else {
					this.previousNodes.Add( this.currentNode );
				}

				this.currentNode = nextNode;
				this.thisState = ConversationState.NODE;
				// Node actions run before the node is displayed, so anything they change is in
				// place when its text, speaker and camera are set.
				this.DoNodeActions( nextNode );

				// Show node text - invokes AutoFollow if no response text
				if ( nextNode.text != "" ) {
					ShowNodeText( nextNode );
				}
				else {
					bool autoFollow = false;
					bool choiceMade = this.EvaluateNode( nextNode, out autoFollow );

					if ( ( autoFollow && choiceMade ) ) {
						this.EnableContinue();
					} else if ( this.ResolveNode( nextNode ) ) {
						if ( !autoFollow && !choiceMade ) {
							this.DisableContinue();
						} else if ( autoFollow && !choiceMade && this.linkToAutoFollow >= 0 && this.linkToAutoFollow < nextNode.branches.Count ) {
							// We need to continue down the chain
							int autoFollowTargetNodeIndex = nextNode.branches[linkToAutoFollow].nextNodeIndex;
							this.linkToAutoFollow = -1;

							// Check to see if the node we're going to shows any text
							if ( autoFollow && !choiceMade ) {
								// Skip the player's click only when this node has no text or the
								// node being followed to has none. Otherwise the line waits for
								// Continue.
								if ( nextNode.text == "" || ( autoFollowTargetNodeIndex >= 0 && autoFollowTargetNodeIndex < this.thisConvoDef.nodes.Count && this.thisConvoDef.nodes[autoFollowTargetNodeIndex].text == "" ) ) {
									this.Continue( true );
								}
							}
						}
					}
				}
			}
			else {
				this.EndConversation();
				return false;
			}

			return true;
		}

		private void ShowNodeText( ConversationNode node ) {
			this.EnableContinue();

			string text = node.text;
			// An empty-text node keeps showing the last line, and the cache is emptied so that
			// line is reused only once.
			if ( string.IsNullOrEmpty( text ) ) {
				text = this.cachedText;
				this.cachedText = null; // make sure we don't accidentally keep the text around
			}  else {
				// track the actual initial text
				this.cachedText = text;
			}

			// if we're changing speakers based on a node, change for the new node
			if ( node.sourceInSceneRef != null ) {
				CastDef nodeSpeaker = this.Sim.GetCastDef( node.sourceInSceneRef.id, true );
				if ( nodeSpeaker != null ) {
					this.thisSpeaker = nodeSpeaker;
				}
			}
			else if ( !string.IsNullOrEmpty( node.speaker_override_id ) ) {
				CastDef overrideCastDef = Sim.GetCastDefFromSpeakerID(node.speaker_override_id);
				if ( overrideCastDef != null ) {
					thisSpeaker = overrideCastDef;
				}
			}

			bool autoFollow = false;
			bool choiceMade = this.EvaluateNode( node, out autoFollow );
			// Check to determine if the system needs to auto-follow a node (or even kill the conversation)
			if ( ResolveNode( node ) ) {
				if ( !autoFollow && !choiceMade ) {
					this.DisableContinue();
				} else if ( autoFollow && !choiceMade && this.linkToAutoFollow >= 0 && this.linkToAutoFollow < node.branches.Count ) {
					// We need to continue down the chain
					int autoFollowTargetNodeIndex = node.branches[this.linkToAutoFollow].nextNodeIndex;

					this.linkToAutoFollow = -1;
					
					// Check to see if the node we're going to shows any text
					if ( autoFollow && !choiceMade ) {
						if ( node.text == "" || ( autoFollowTargetNodeIndex >= 0 && autoFollowTargetNodeIndex < this.thisConvoDef.nodes.Count && this.thisConvoDef.nodes[autoFollowTargetNodeIndex].text == "" ) ) {
							// Continue(true) can re-enter ShowNodeText for the target node before
							// this call finishes. The text and camera logic below then runs
							// afterwards for this node.
							this.Continue( true );
						}
					}
				}
			}

			// cachedText may have been set again by a nested ShowNodeText above. When that text is
			// used, a one-on-one talk keeps its current camera.
			bool cachedTextRef = false;
			if ( string.IsNullOrEmpty( text ) ) {
				text = this.cachedText;
				cachedTextRef = true;
			}

			// A camera lock set by SetCameraLockTarget overrides speaker-based camera moves in
			// group talks until the conversation ends.
			if(this.isGroupConvo && this.cameraLockedCharacter != null){
				this.Sim.CameraController.TransitionCamera(this.cameraLockedCharacter.Value);
			}
			else if ( isGroupConvo && this.responseData.Count > 0 ) {
				this.Sim.CameraController.TransitionCamera( SimGameState.SimGameCharacterType.DEFAULT );
			} else  if ( !cachedTextRef || this.isGroupConvo ) {
				// Only the six crew types have their own camera shot; any other speaker is framed
				// on the hologram.
				if ( this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.ALEXANDER ||
							this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.DARIUS ||
							this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.KAMEA ||
							this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.YANG ||
							this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.SUMIRE ||
							this.thisSpeaker.sgCharType == SimGameState.SimGameCharacterType.FARAH ) {
					this.Sim.CameraController.TransitionCamera( this.thisSpeaker.sgCharType );
				} else {
					this.Sim.CameraController.TransitionCamera( SimGameState.SimGameCharacterType.HOLOGRAM );
				}
			}

			// A node without branches is the final line, so the panel is told this is the last
			// line.
			if ( node.branches.Count == 0 ) {
				this.Sim.DialogPanel.Show( text, this.Sim.Context, this.thisSpeaker, CastMemberEmote.Default, this.InputContinue, this.SelectResponse, responseData, true );
			} else {
				// See if we already resolved a response from the active node, then the continue is okay, otherwise its a weird fence
				bool continueLink = false;
				// With no responses shown, the continue prompt is flagged only when the next stop
				// will be a choice of responses.
				if ( responseData == null || responseData.Count < 1 ) {
					if ( this.GetNextNodeType( GetContinueLink( node ) ) == ConversationState.RESPONSE ) {
						continueLink = true;
					}
				}
				this.Sim.DialogPanel.Show( text, this.Sim.Context, this.thisSpeaker, CastMemberEmote.Default, this.InputContinue, this.SelectResponse, responseData, false, continueLink );
			}
		}

		public ConversationState SelectResponse( int num ) {
			ConversationState retState = ConversationState.UNKNOWN;

			if ( this.isAnimating ) {
				return retState;
			}

			// num is a branch index of currentNode (ResponseData.index), not a position in the
			// shown list, where hidden responses leave gaps.
			retState = GetNextNodeType( this.currentNode.branches[num] );

			this.Sim.DialogPanel.StartCoroutine( ResponseRoutine( num ) );
			return retState;
		}

		private IEnumerator ResponseRoutine( int branchIndex ) {
			this.isAnimating = true;

			// Flash the button to indicate something's happening
			this.thisState = ConversationState.RESPONSE;
			if ( branchIndex < 0 && branchIndex >= this.currentNode.branches.Count ) {
				this.EndConversation();
				yield break;
			}
			this.currentLink = this.currentNode.branches[branchIndex];

			SGDialogWidget dialog = this.Sim.DialogPanel;
			// The chosen button is marked Unavailable and all others Disabled, so the choice stays
			// visible while input is locked.
			for ( int responseIdx = 0; responseIdx < dialog.Responses.Count; responseIdx++ ) {
				SGDialogOption response = dialog.Responses[responseIdx];
				if ( response.Index == branchIndex ) {
					response.SetState( ButtonState.Unavailable );
				} else {
					response.SetState( ButtonState.Disabled );
				}
			}

			// See what the next node looks like and find its auto-follow link, if any.
			int idx = this.currentLink.nextNodeIndex;
			// linkToAutoFollow is set for the target node before the one-second wait so that
			// Continue(true) sees it when the wait ends.
			if ( this.thisConvoDef.nodes != null && idx >= 0 && idx < this.thisConvoDef.nodes.Count && this.thisConvoDef.nodes[idx] != null ) {
				ConversationNode targetNode = this.thisConvoDef.nodes[idx];
				if ( targetNode.nodeType != ConversationNodeType.tKeypad && targetNode.nodeType != ConversationNodeType.tInputString ) {
					this.linkToAutoFollow = -1;
					for ( int bIdx = 0; bIdx < targetNode.branches.Count; bIdx++ ) {
						ConversationLink link = targetNode.branches[bIdx];

						// Evaluate link and see if it's enabled
						if ( EvaluateLink( link ) ) {
							// If it has no response text, go there immediately
							if ( link.responseText == "" ) {
								this.linkToAutoFollow = bIdx;
								break;
							}
						}
					}
				}
			}

			// isAnimating holds input for this one second; InputContinue and SelectResponse ignore
			// clicks until it clears.
			yield return new WaitForSeconds(1.0f);
			this.isAnimating = false;
			Continue( true );
			yield break;
		}

		// Used by ConversationWidget
		public ConversationState InputContinue() {
			ConversationState retState = ConversationState.UNKNOWN;

			if ( this.isOn ) {
				if ( this.waitForContinue && !this.isAnimating ) {
					ConversationLink nextLink = GetContinueLink( this.currentNode );
					retState = GetNextNodeType( nextLink );
					this.Continue( false );
				}
			}

			return retState;
		}

		/// <summary>
		/// First enabled link with empty response text, or null when the node only offers choices.
		/// </summary>
		public ConversationLink GetContinueLink( ConversationNode node ) {
			for ( int i = 0; i < node.branches.Count; i++ ) {
				ConversationLink iLink = node.branches[i];
				if ( EvaluateLink( iLink ) ) {
					if ( iLink.responseText == "" ) {
						return iLink;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Predicts what the player will see after taking the link. It walks through auto-follow
		/// links while either end of the hop has no text, and returns END, RESPONSE or NODE for the
		/// first stop. UNKNOWN is returned for a null link or an out-of-range index.
		/// </summary>
		public ConversationState GetNextNodeType( ConversationLink link ) {
			if ( link == null ) {
				return ConversationState.UNKNOWN;
			}

			ConversationLink tmpLink = link;
			while ( tmpLink != null ) {
				int autoFollowInfo = -1;

				// Sanity Check
				if ( tmpLink.nextNodeIndex >= 0 && tmpLink.nextNodeIndex < this.thisConvoDef.nodes.Count ) {
					ConversationNode nextNode = thisConvoDef.nodes[tmpLink.nextNodeIndex];
					tmpLink = null; // initially set to null
					bool autoFollow = false;
					bool choiceMade = this.EvaluateNode(nextNode, out autoFollow);

					// If there are valid auto-follows, find the links and follow them
					if ( autoFollow ) {
						for ( int branchIdx = 0; branchIdx < nextNode.branches.Count; branchIdx++ ) {
							// Get the link for it
							ConversationLink branchLink = nextNode.branches[branchIdx];

							// Evaluate link and see if it's enabled
							if ( EvaluateLink( branchLink ) ) {
								// If it has no response text, go there immediately
								if ( branchLink.responseText == "" ) {
									autoFollowInfo = branchIdx;
									break;
								}
							}
						}
					}

					if ( autoFollow && choiceMade ) {
						return ConversationState.END;
					}

					if ( !autoFollow && !choiceMade ) {
						return ConversationState.RESPONSE;
					}

					if ( !autoFollow ) {
						return ConversationState.NODE;
					}

					if ( autoFollow && !choiceMade && autoFollowInfo >= 0 && autoFollowInfo < nextNode.branches.Count ) {

						int nextNode2Index = nextNode.branches[autoFollowInfo].nextNodeIndex;

						// We need to continue down the chain
						if ( nextNode.text == "" || ( nextNode2Index >= 0 && nextNode2Index < this.thisConvoDef.nodes.Count && this.thisConvoDef.nodes[nextNode2Index].text == "" ) ) {
							tmpLink = nextNode.branches[autoFollowInfo];
						} else {
							return ConversationState.NODE;
						}
					}
				}
				else {
					tmpLink = null;
				}
			}

			return ConversationState.UNKNOWN;
		}

		public void SetViewscreenImage( string image ) {
			Texture2D t = null;
			// Load the texture and set it as the viewscreen
			if ( !string.IsNullOrEmpty( image ) ) {
				// Example: image "bridge" is looked up as "uixTxrConv_bridge".
				string convoStandard = ConversationImagePrefx + image;

				if ( this.Sim.DataManager.TextureManager.Contains( convoStandard ) ) {
					t = this.Sim.DataManager.TextureManager.GetLoadedTexture( convoStandard );
				}
			}
			// A missing texture is logged and the screen is cleared with null rather than left as
			// it was.
			if ( t == null ) {
				Debug.LogError( string.Format( "[CONVERSATION] Cannot find texture of name {0} to add to holo screen", image ) );
			}

			this.SetViewscreen( t );
		}

		public void SetViewscreen( Texture2D viewImage ) {
			foreach ( SimGameHolodisplay holo in this.Sim.CameraController.hologramObject ) {
				holo.SetTexture( viewImage );
			}
		}

		public void SetConversationFade( bool fadeToBlack ) {
			this.SetConversationFade( fadeToBlack ? 1 : -1 );
		}
		
		/// <summary>
		/// A positive value fades to black and blocks input. Zero or negative hides any title
		/// overlay and fades to clear without blocking.
		/// </summary>
		public void SetConversationFade( int i ) {
			UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;

			UIColorRef fadeColor;
			bool blockRaycasts = true;

			if ( i > 0 ) {
				fadeColor = uiManager.UILookAndColorConstants.FadeToBlack;
				blockRaycasts = true;
			} else {
				if ( this.Sim.TitleOverlay.Visible ) {
					this.Sim.TitleOverlay.Hide();
				}
				fadeColor = uiManager.UILookAndColorConstants.FadeToClear;
				blockRaycasts = false;
			}

			uiManager.ScreenFade(
				fadeColor, 
				0.5f, 
				UIManagerFader.FadePosition.FadeInBack, 
				UIManagerRootType.PopupRoot, 
				blockRaycasts
			);
		}

		public void SetCameraLockTarget( string target ) {
			try{
				// Case-insensitive; a null or unknown name throws and the lock is cleared instead.
				SimGameState.SimGameCharacterType cameraTarget = (SimGameState.SimGameCharacterType) Enum.Parse( typeof(SimGameState.SimGameCharacterType), target, true );
				this.cameraLockedCharacter = cameraTarget;
			}
			catch{				
				this.cameraLockedCharacter = null;
			}
		}

		public enum ConversationState {
			NODE,
			RESPONSE,
			END,
			UNKNOWN
		}
	}
}
