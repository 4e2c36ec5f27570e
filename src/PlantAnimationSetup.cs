using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PlantAnimationSetup : MonoBehaviour
{
    public void playSpawn()
    {
        animation.Play("spawn");
    }

    /// <summary>
    /// Returns the death clip's length, which the plant waits before its tile changes.
    /// </summary>
    public float playDeath()
    {
        animation.Play("death");
        return animation["death"].length;
    }

    public void startPassive()
    {
        animation.CrossFade("idle");
    }

    public void startDefend()
    {
        animation.CrossFade("defend");
    }

    public void playAttack(float speed)
    {
        animation["attack"].speed = speed;
        animation.Play("attack");
    }

    public void playDamage()
    {
        animation.Play("damage");
    }
}
