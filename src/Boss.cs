/*
 * A LightSoul that needs several gestures. Each Obtain costs a life and swaps its gesture for a
 * new one. Earlier hits return 0, and only the final hit kills it and returns 10.
 */
using UnityEngine;

public class Boss : LightSoul {
    [SerializeField] int lives = 5;

    public override void Awake()
    {
        base.Awake();
    }

    public override int Obtain()
    {
        lives--;
        GetNewPattern();

        SoundController.Instance.PlaySound("Ok");

        if (lives <= 0)
        {
            Die();
            return 10;
        }

        return 0;
    }

    public void GetNewPattern()
    {
        var gestureDef = GestureMain.Instance.getGesture();
        type = gestureDef.gestureClass;
        gesture.sprite = gestureDef.sprite;
    }
}
