/*
 * Two hand-written coroutine state machines on ZGGame, each a generator whose enumerator holds the
 * same game instance. The first moves the menu, weapon-switch and weapon-indicator buttons to y =
 * -12, holsters the weapon, hides the HUD, waits half a second, then starts the change to the
 * in-game menu state. The second hides the results-sheet controls, posts the typed name with
 * m_iZombies and m_iMode, and waits for the request. On an error it restores the controls;
 * otherwise it sets the score flags and opens the highscores state. Each MoveNext runs the case
 * for the current _state, and a case that returns from Yield names the next case.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
	[Serializable]
	internal sealed class GoToInGameMenuGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame game;

		public GoToInGameMenuGenerator(ZGGame self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			// A new enumerator is made on each call, so every enumeration starts again at state 0
			// with its own _state.
			return new ZGGame.GoToInGameMenuGenerator.GoToInGameMenuEnumerator(game);
		}

		[Serializable]
		internal sealed class GoToInGameMenuEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ZGGame game;

			public GoToInGameMenuEnumerator(ZGGame self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				// The number passed to Yield becomes _state, so the cases run in the order 0, 2,
				// 1.
				switch ( _state )
				{
					case 0:
					{
						game.StartCoroutine_Auto(game.ShowTutorial(-1));
						iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						game.m_Weapon.SetState(ZGWeapon.State_Holstered);
						game.ShowHud(false);
						// The 0.5 s wait is longer than the 0.25 s tweens, so the buttons have
						// stopped moving before the state change begins.
						return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
					}

					case 2:
					{
						// SetState returns a coroutine, so it only runs when handed to
						// StartCoroutine_Auto.
						game.StartCoroutine_Auto(game.SetState(ZGGame.State_InGameMenu, true));
						// State 1 is the finished state: this call and every later MoveNext return
						// false.
						YieldDefault(1);
						break;
					}

					case 1:
						break;
				}
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class PostScoreGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal ZGGame game;

		public PostScoreGenerator(ZGGame self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new ZGGame.PostScoreGenerator.PostScoreEnumerator(game);
		}

		[Serializable]
		internal sealed class PostScoreEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal UITextField nameField;

			internal ZGGame game;

			public PostScoreEnumerator(ZGGame self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 0:
					{
						game.PlayWritingSound();
						// With the name field and every button inactive, nothing on the sheet can
						// be pressed while the score is being posted.
						game.m_SheetResults.transform.Find("Name").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActive(false);
						game.m_SheetResults.transform.Find("Message").gameObject.SetActive(true);
						game.m_GameInfo.SetLocalizedText((SpriteText)game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)), "PostingScore");
						// This short wait lets the "PostingScore" message appear before the
						// request starts.
						return Yield(2, new UnityEngine.WaitForSeconds(0.2f));
					}

					case 2:
					{
						nameField = (UITextField)game.m_SheetResults.transform.Find("Name").GetComponent(typeof(UITextField));
						game.m_HSController.postScore(nameField.Text, game.m_iZombies, game.m_iMode);
						// Yielding the m_www request makes Unity resume this enumerator only after
						// that request has finished.
						return Yield(3, game.m_HSController.m_www);
					}

					case 3:
					{
						// A null or empty error string counts as success.
						if(!string.IsNullOrEmpty(game.m_HSController.m_www.error))
						{
							game.PlaySFXSound(game.m_ErrorSound);
							game.m_GameInfo.SetLocalizedText((SpriteText)game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)), "PostingScoreError");
							// The error message stays up for 3 s, then state 4 shows the controls
							// again so the player can post again.
							return Yield(4, new UnityEngine.WaitForSeconds(3f));
						}
						game.m_GameInfo.SetLocalizedText((SpriteText)game.m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText)), "ScorePosted");
						return Yield(5, new UnityEngine.WaitForSeconds(1f));
					}

					case 4:
					{
						game.PlayWritingSound();
						game.m_SheetResults.transform.Find("Name").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActive(true);
						game.m_SheetResults.transform.Find("Message").gameObject.SetActive(false);
						YieldDefault(1);
						break;
					}

					case 5:
					{
						// These fields are set before SetState is started, so the highscores state
						// finds them already in place.
						game.m_bScorePosted = true;
						game.m_iHighscoreMode = game.m_iMode;
						game.m_bHighscoreModeLocal = false;
						game.m_bDirectOnlineScore = true;
						game.StartCoroutine_Auto(game.SetState(ZGGame.State_Highscores, true));
						YieldDefault(1);
						break;
					}

					case 1:
						break;
				}
				return false;
			}
		}
	}
}
