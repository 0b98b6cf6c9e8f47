using UnityEngine;

public class AutoRotating : MonoBehaviour {
    float timer = 0;
    int z;

    void Update() {
        if (Time.time > timer) {
            // Advances at most once per 0.1 seconds.
            timer = Time.time + 0.1f;
            z = (z - 60);
            // Remainder keeps the sign, so z cycles 0, -60, ..., -300, then 0.
            z = z % 360;
            transform.localRotation = Quaternion.Euler(0, 0, z);
        }
    }
}
