/*
 * A mute button whose normal, highlighted, pressed and disabled sprites follow SoundHelper's mute
 * state. Start sets the sprites once. Mute calls SoundHelper and then refreshes them, adding one
 * to the "mute" counter when the result is muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{

    public Button soundButton;
    public Sprite soundOnSprite;
    public Sprite soundOnSpritePressed;
    public Sprite soundOffSprite;
    public Sprite soundOffSpritePressed;


    private void Start()
    {
        SetSoundButtonImage();
    }

    private void SetSoundButtonImage() {
        // SpriteState is a struct, so this copy is edited and then assigned back at the end;
        // without that, only the image sprite would change.
        SpriteState ss = soundButton.spriteState;
        if (SoundHelper.Instance.IsMute)
        {
            soundButton.image.sprite = soundOffSprite;
            ss.highlightedSprite = soundOffSprite;
            ss.pressedSprite = soundOffSpritePressed;
            ss.disabledSprite = soundOffSpritePressed;
        }
        else
        {
            soundButton.image.sprite = soundOnSprite;
            ss.highlightedSprite = soundOnSprite;
            ss.pressedSprite = soundOnSpritePressed;
            ss.disabledSprite = soundOnSpritePressed;
        }
        soundButton.spriteState = ss;
    }

    public void Mute()
    {
        SoundHelper.Instance.Mute();
        SetSoundButtonImage();

        // Checked after the call, so only presses that leave the sound muted are counted.
        if (SoundHelper.Instance.IsMute) {
            int storedValue = AchievementManager.Instance.getAchievementValue("mute");
            storedValue++;
            AchievementManager.Instance.SetAchievementValue("mute", storedValue);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
