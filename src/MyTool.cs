using UnityEngine;

// Colour helper on a 0-255 scale.
public static class MyTool {
    public static Color GetColor(float r, float g, float b, float a) {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
