/*
 * Implements a grown-ups check. It shows three random digits as localized words, collects up to
 * three number presses, and on confirm compares them position by position. A mismatch clears the
 * input and draws new digits. A match waits 0.25 s, then either reports a pass to Chartboost or
 * calls Main.openURL, as Main._callChartboost decides, and destroys the gate. Back reports a
 * failure to Chartboost and destroys the gate.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ParentalGate:MonoBehaviour
{

		[SerializeField]
		private Text _forGrownUpsText;
		[SerializeField]
		private Text _instructionText;
		[SerializeField]
		private Text _textToEnter;
		[SerializeField]
		private Text _userText;

		[SerializeField]
		private AudioSource _buttonSound;

		private int _enterCount;

		private int[] _numbersGenerated = new int[3];
		/// <summary>
		/// -1 marks an empty slot; it can never equal a generated digit, so a partial entry always
		/// fails.
		/// </summary>
		private int[] _numbersEntered = new int[] { -1, -1, -1 };

		private bool _proceed;
		private void Start()
		{
				_forGrownUpsText.text = Main.getInstnace ().getText ("forGrownUps");
				_instructionText.text = Main.getInstnace().getText("enterNumbers");
				generateNumbers ();
		}
	
		private void generateNumbers ()
		{
				System.Random ran = new System.Random (DateTime.Now.GetHashCode ());
				// Next's upper bound is exclusive, so each digit is 1 to 8.
				_numbersGenerated [0] = ran.Next (1, 9);
				_numbersGenerated [1] = ran.Next (1, 9);
				_numbersGenerated [2] = ran.Next (1, 9);

				string tempString = string.Empty;
				// Each digit is turned into a text key. For example, digits 3, 7, 2 produce
				// getText("3") + " " + getText("7") + " " + getText("2").
				tempString += Main.getInstnace ().getText (_numbersGenerated [0].ToString ());
				for (int i =1; i < 3; i++) {
						tempString += " "+Main.getInstnace ().getText(_numbersGenerated [i].ToString ());
				}
				_textToEnter.text = tempString;
				_userText.text = string.Empty;
		
		}

		public void onNumberPressed (int number)
		{
				// Presses after the third are ignored until the input is cleared.
				if (_enterCount < 3) {
						_numbersEntered [_enterCount] = number;
						_enterCount++;
						_userText.text += number.ToString () + " ";
				}
		}

		public void onButtonPressed (int tag)
		{
				switch (tag) {
				case 1:

						playButtonSound ();
						bool isPassed = true;
						for (int i =0; i <3; i++) {
								// The order matters: entering 7 3 2 for 3 7 2 fails.
								if (_numbersGenerated [i] != _numbersEntered [i]) {
										isPassed = false;
										break;
								}
						}

						if (!isPassed) {
								_enterCount = 0;
								_userText.text = string.Empty;
								_numbersEntered [0] = -1;
								_numbersEntered [1] = -1;
								_numbersEntered [2] = -1;
								generateNumbers ();
						} else {

								_proceed = isPassed;
								Invoke ("changeScene", 0.25f);

						}
						break;
				case 2:
						//backspace
						_userText.text = string.Empty;
						_enterCount = 0;
						_numbersEntered [0] = -1;
						_numbersEntered [1] = -1;
						_numbersEntered [2] = -1;

						break;
				case 3:
						//back
					playButtonSound ();
					// The 0.3 s delay lets the button sound start before the gate is destroyed.
					Invoke ("removeParentalGate", 0.3f);
						break;
				case 4:
						break;
				}
		}

		private void removeParentalGate ()
		{
				ChartboostSDK.Chartboost.didPassAgeGate (false);
				transform.SetParent (null);
				Destroy (gameObject);
		}
		private void changeScene ()
		{
				if(Main.getInstnace()._callChartboost)
				{
				ChartboostSDK.Chartboost.didPassAgeGate (_proceed);
				}
				else
				{
				Main.getInstnace().openURL();
				}
				// Detaching from the parent before Destroy removes the gate from the hierarchy at
				// once, since Destroy itself takes effect at the end of the frame.
				transform.SetParent (null);
				Destroy (gameObject);
		}
		public void playButtonSound ()
		{
				_buttonSound.volume = Main.getInstnace().getVolume();
				_buttonSound.Play ();
		}
}
