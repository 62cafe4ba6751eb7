/*
 * A letter tile that the player drags onto matching puzzle slots. Every frame it hit-tests the
 * pointer. A press on an enabled tile starts a drag, and the tile then follows the pointer. On
 * release it looks for slots in SceneGame.instance.puzzles within one world unit. A slot with the
 * same letter snaps the tile in place, disables it and plays the letter's voice clip. Otherwise
 * the tile flies back to where it started.
 */
using UnityEngine;
using System.Collections;

public class Alphabet : MonoBehaviour 
{
	bool isDragged = false;
	Vector3 initPosition;
	public bool isDisabled = false;
	public string alphabet;

    public GameObject caption;

    private AudioSource audioSource;
    private AudioSource audioSourceResult;

	// Use this for initialization
	void Start () 
	{
		// This start position is where every failed drop returns the tile.
		initPosition = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
	}

	public void ChangeAlphabet(string alphabet)
	{
		this.alphabet = alphabet;

        SpriteRenderer sr = caption.GetComponent("SpriteRenderer") as SpriteRenderer;
        Texture2D texture = Resources.Load("Alphabets/" + alphabet, typeof(Texture2D)) as Texture2D;
        // Takes a 121x120-pixel region from the bottom-left of the texture at 100 pixels per unit,
        // with a centred pivot.
        Sprite NewSprite = Sprite.Create(texture, new Rect(0f, 0f, 121, 120), new Vector2(0.5f, 0.5f), 100f);
        sr.sprite = NewSprite;
	}
	
	// Update is called once per frame
	void Update () 
	{


        int i;
        // The pointer position is used both for the press hit test and for following the pointer
        // while dragging.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D col = Physics2D.OverlapPoint(mousePos);

		if (!isDragged) {

			if(Input.GetMouseButtonDown(0))
			{
                if (col && col.gameObject == this.gameObject)
                {
                    if (!isDisabled)
                    {
                        isDragged = true;

                        iTween.Stop(gameObject, true);
                        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f ));

                        
                        SpriteRenderer sr = caption.GetComponent("SpriteRenderer") as SpriteRenderer;
                        // Draws the dragged letter above the others. The release restores the normal
                        // layer.
                        sr.sortingLayerName = "activeAlphabet";

                        SoundManager.PlaySFX("sfx-muncul-pop");
                    }
                }
            }
			
		} else {



            // Keeps the tile's own z so its depth does not change while it is dragged.
            this.transform.position = new Vector3(mousePos.x, mousePos.y, this.transform.position.z);

            
			if(Input.GetMouseButtonUp(0))
			{
				isDragged = false;

				bool isRight = false;
				bool isWrong = false;
				float explodeRange = 1f;

                // A match breaks out of the loop at once. A wrong slot only sets isWrong, and the
                // search goes on. Example: tile "A" near slot "B" and then slot "A" gives isWrong,
                // then isRight, and the right branch wins.
                for (i = 0; i < SceneGame.instance.puzzles.Count; i++)
				{
					Puzzle tempPuzzle = SceneGame.instance.puzzles[i];
					if(Vector2.Distance(tempPuzzle.transform.position, this.transform.position) < explodeRange)
					{
						if(tempPuzzle.alphabet == this.alphabet)
						{
							isRight = true;
							isDisabled = true;

							this.transform.position = tempPuzzle.transform.position;

                            Debug.Log("puzzle.particle.Emit(40)");
						    if(tempPuzzle.particle)
						    {
							    tempPuzzle.particle.Emit(30);
						    }
	
							break;
						}
						else
						{
							isWrong = true;
						}
					}
				}
				
				if(isRight)
				{
                    // Any wrong-answer clip still playing is stopped first, so it does not overlap
                    // the voice clip.
                    if (audioSourceResult != null)
                    {
                        if (audioSourceResult.isPlaying)
                        {
                            SoundManager.StopSFXObject(audioSourceResult);
                        }
                    }

                    // A new voice clip starts only when none is playing, so quick repeated drops
                    // do not stack sounds.
                    if (audioSource == null)
                    {
                        audioSource = SoundManager.PlaySFX("vo-" + alphabet.ToLower() + "-" + Globals.instance.language);
                    }
                    else
                    {
                        if (!audioSource.isPlaying)
                        {
                            audioSource = SoundManager.PlaySFX("vo-" + alphabet.ToLower() + "-" + Globals.instance.language);
                        }
                    }

                    iTween.Stop(gameObject, true);
                    iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f ));
				}
				else
				{
					if(isWrong)
					{
                        if (audioSourceResult == null)
                        {
                            audioSourceResult = SoundManager.PlaySFX(SoundManager.LoadFromGroup("wrong-" + Globals.instance.language));
                        }
                        else
                        {
                            if (!audioSourceResult.isPlaying)
                            {
                                audioSourceResult = SoundManager.PlaySFX(SoundManager.LoadFromGroup("wrong-" + Globals.instance.language));
                            }
                        }
					}

					iTween.Stop(gameObject, true);
                    // The tile shrinks back to 0.8 while it returns over 0.35 seconds. When it
                    // arrives, DragBackEnd plays the pop sound.
                    iTween.ScaleTo(gameObject, iTween.Hash("x", .8f, "y", .8f, "time", 0.2f));

                    iTween.MoveTo(this.gameObject,iTween.Hash(
                        "x", initPosition.x,
                        "y", initPosition.y,
                        "time", 0.35f,
                        "oncompletetarget", this.gameObject,
                        "oncomplete", "DragBackEnd"));
				}

                // The normal layer comes back after every release, whether the drop matched or
                // not.
                SpriteRenderer sr = caption.GetComponent("SpriteRenderer") as SpriteRenderer;
                sr.sortingLayerName = "alphabets";
			}
		}
	}

    public void DragBackEnd()
    {
        SoundManager.PlaySFX("sfx-muncul-pop");
    }

	IEnumerator PlayAudioSourceResult()
	{
		yield return new WaitForSeconds (0.5f);

        audioSourceResult = SoundManager.PlaySFX(SoundManager.LoadFromGroup("right-" + Globals.instance.language));
	}
}
