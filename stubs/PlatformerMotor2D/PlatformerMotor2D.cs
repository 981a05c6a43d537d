// Stand-in for the PlatformerMotor2D character motor package: walks, falls and jumps its object's
// BoxCollider2D box against the solid colliders of staticEnvLayerMask, one axis at a time.
using System.Collections.Generic;
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
    public enum MotorState { Grounded, Jumping, Falling, FreedomState }

    /// <summary>
    /// Gravity and fall speed are fixed here rather than the package's configurable settings.
    /// </summary>
    const float Gravity = 25f, MaxFall = 15f, Skin = 0.05f, Gap = 0.001f;
    /// <summary>
    /// jumpingHeld and normalizedYMovement are never read here, so holding jump does not change the
    /// jump height, unlike the package.
    /// </summary>
    public float jumpHeight = 1.5f, groundSpeed = 4f, normalizedXMovement, normalizedYMovement;
    public bool jumpingHeld, enableOneWayPlatforms = true, oneWayPlatformsAreWalls = true;
    public LayerMask staticEnvLayerMask;
    public Vector2 velocity;
    public MotorState motorState { get; private set; } = MotorState.Falling;

    public void Jump()
    {
        if (motorState == MotorState.Grounded) Jump(jumpHeight);
    }

    public void Jump(float height)
    {
        velocity.y = Mathf.Sqrt(2 * Gravity * height);
        motorState = MotorState.Jumping;
    }

    /// <summary>
    /// Has an empty body here; the package would turn off its restricted-area bounds.
    /// </summary>
    public void DisableRestrictedArea() { }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        velocity.x = normalizedXMovement * groundSpeed;
        velocity.y = Mathf.Max(velocity.y - Gravity * dt, -MaxFall);
        float dx = velocity.x * dt, dy = velocity.y * dt;
        bool grounded = false;
        Aabb b = GetComponent<BoxCollider2D>().Box();
        var solids = new List<Aabb>();
        var oneWays = new List<bool>();
        if (staticEnvLayerMask != 0)
            foreach (Collider2D c in FindObjectsOfType<Collider2D>())
            {
                if ((staticEnvLayerMask & 1 << c.gameObject.layer) == 0 || !c.enabled || c.isTrigger) continue;
                Aabb s = c.Box();
                if (s.x0 > b.x1 + 1 || s.x1 < b.x0 - 1 || s.y0 > b.y1 + 1 || s.y1 < b.y0 - 1 || Mine(c.transform)) continue;
                solids.Add(s);
                oneWays.Add(enableOneWayPlatforms && c.CompareTag("OneWayGround"));
            }

        for (int i = 0; i < solids.Count; i++)
        {
            Aabb s = solids[i];
            if (oneWays[i] && !oneWayPlatformsAreWalls || Overlap(b.y0, b.y1, s.y0, s.y1) <= Gap) continue;
            if (dx > 0 && s.x0 >= b.x1 - Skin && s.x0 < b.x1 + dx) dx = s.x0 - b.x1;
            if (dx < 0 && s.x1 <= b.x0 + Skin && s.x1 > b.x0 + dx) dx = s.x1 - b.x0;
        }
        if (dx != velocity.x * dt) velocity.x = 0;
        b.x0 += dx;
        b.x1 += dx;

        float dy0 = dy;
        for (int i = 0; i < solids.Count; i++)
        {
            Aabb s = solids[i];
            if (Overlap(b.x0, b.x1, s.x0, s.x1) <= Gap) continue;
            // Landing: from above (one-way platforms), or on anything whose middle is below the feet.
            if (dy0 <= 0 && (s.y1 <= b.y0 + Skin || !oneWays[i] && s.y0 + s.y1 < 2 * b.y0) && s.y1 >= b.y0 + dy)
            {
                dy = s.y1 - b.y0;
                grounded = true;
            }
            else if (dy0 > 0 && !oneWays[i] && s.y0 >= b.y1 - Skin && s.y0 < b.y1 + dy)
            {
                dy = s.y0 - b.y1;
                velocity.y = 0;
            }
        }
        if (grounded) velocity.y = 0;
        transform.position += new Vector3(dx, dy, 0);
        motorState = grounded ? MotorState.Grounded : velocity.y > 0 ? MotorState.Jumping : MotorState.Falling;
    }

    static float Overlap(float a0, float a1, float b0, float b1)
    {
        return Mathf.Min(a1, b1) - Mathf.Max(a0, b0);
    }

    bool Mine(Transform t)
    {
        for (; t != null; t = t.parent) if (t == transform) return true;
        return false;
    }
}
