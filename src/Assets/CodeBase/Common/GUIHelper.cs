/*
 * Immediate-mode GUI helpers for Unity's OnGUI: a matrix that maps a fixed 1280x720 layout onto
 * the current screen, solid-color and textured boxes, modal wrappers that consume mouse events,
 * and image buttons that hit-test against the alpha of their normal texture. DrawRect shares one
 * 1x1 texture and style across all calls and re-uploads the pixel only when the requested color
 * changes. The shorter AlphaButton overloads forward to the eight-argument one. That overload
 * picks the normal, hover or pressed texture and draws it through TextureBox.
 */
using System;
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public static class GUIHelper
  {
    public const float NativeWidth = 1280f;
    public const float NativeHeight = 720f;

    private static bool _initialized = false;
    private static Color _lastColor;
    private static readonly Texture2D StaticRectTexture = new Texture2D(1, 1);
    private static readonly GUIStyle StaticRectStyle = new GUIStyle();

    /// <summary>
    /// Unity reports the mouse with its origin at the bottom-left, while GUI space starts at the
    /// top-left, so Y is flipped: on a 720-pixel-high screen, a mouse y of 700 becomes 20.
    /// </summary>
    public static Vector3 TrueMousePos => new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

    public static void ScaleGUI()
    {
      // Call before drawing in OnGUI. On 1920x1080 both factors are 1.5, so rects laid out for
      // 1280x720 fill the screen; on another aspect ratio X and Y stretch by different amounts.
      var scaleX = Screen.width / NativeWidth;
      var scaleY = Screen.height / NativeHeight;
      GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
    }

    public static void DrawRect(Rect position, Color color)
    {
      // _initialized forces the first upload whatever _lastColor holds; after that the texture is
      // only rewritten when a different color is requested.
      if (!_initialized || color != _lastColor)
      {
        StaticRectTexture.SetPixel(0, 0, color);
        // Apply uploads the changed pixel to the GPU; without it the box would keep drawing the
        // previous color.
        StaticRectTexture.Apply();
        StaticRectStyle.normal.background = StaticRectTexture;
        _lastColor = color;
        _initialized = true;
      }

      GUI.Box(position, GUIContent.none, StaticRectStyle);
    }

    public static void DrawRect(Rect position, Color32 color) =>
      DrawRect(position, (Color) color);

    /// <summary>
    /// A new GUIStyle is allocated on every call.
    /// </summary>
    public static void TextureBox(Rect position, Texture2D texture) =>
      GUI.Box(position, "", new GUIStyle
      {
        normal = {background = texture}
      });

    /// <summary>
    /// border sets the style's background border margins for the texture.
    /// </summary>
    public static void TextureBox(Rect position, Texture2D texture, RectOffset border) =>
      GUI.Box(position, "", new GUIStyle
      {
        normal = {background = texture},
        border = border
      });

    /// <summary>
    /// boxFunction runs inside a group, so its rects are relative to position. Afterwards any mouse
    /// event is consumed, not only one over the box, so controls handled later in the same pass do
    /// not react to it.
    /// </summary>
    public static void ModalBox(Rect position, Action boxFunction)
    {
      GUI.BeginGroup(position);
      boxFunction();

      if (Event.current.isMouse) Event.current.Use();

      GUI.EndGroup();
    }

    /// <summary>
    /// The mouse event is consumed only when the button reports a click.
    /// </summary>
    public static bool ModalButton(Rect position, string text)
    {
      if (GUI.Button(position, text) == false) return false;
      if (Event.current.isMouse) Event.current.Use();
      return true;
    }


    public static bool AlphaButton(Vector2 pos, Texture2D normal, Texture2D pressed, Texture2D hover, string tooltip = "", float scale = 1f, bool blockTranparentClicks = false) => 
      AlphaButton(new Rect(pos.x, pos.y, normal.width*scale, normal.height*scale), normal, pressed, hover, 0f, tooltip, scale, blockTranparentClicks);

    public static bool AlphaButton(Rect pos, Texture2D normal, Texture2D pressed, Texture2D hover, string tooltip = "", bool blockTranparentClicks = false) =>
      AlphaButton(pos, normal, pressed, hover, 0f, tooltip, 1, blockTranparentClicks);

    /// <summary>
    /// v converts the mouse position into pixel coordinates of the normal texture: divide by scale,
    /// then flip Y because GetPixel counts from the bottom. For pos (100,50,64,64), scale 1 and
    /// mouse (110,60), v is (10,54). The texture must be readable, and pixels with alpha at or
    /// below alphaThreshold count as misses.
    /// </summary>
    public static bool AlphaButton(Rect pos,
      Texture2D normal, Texture2D pressed, Texture2D hover,
      float alphaThreshold, string tooltip, float scale, bool blockTranparentClicks)
    {
      var tex = normal;

      if (GUI.enabled)
      {
        var e = Event.current;

        if (pos.Contains(e.mousePosition))
        {
          var v = new Vector2((e.mousePosition.x - pos.x) / scale, (pos.height - (e.mousePosition.y - pos.y)) / scale);

          if (normal.GetPixel((int) v.x, (int) v.y).a > alphaThreshold)
          {
            tex = hover;

            // GetMouseButton reads the held state, so the pressed texture shows for as long as the
            // button is down. The click itself is reported on the MouseDown event.
            if (Input.GetMouseButton(0))
              tex = pressed;

            // Returns before TextureBox, so the button is not drawn during the MouseDown event.
            if (e.type == EventType.MouseDown)
              return true;

            if (!string.IsNullOrEmpty(tooltip) && !GUIUtility.hasModalWindow)
            {
              var oldColor = GUI.color;
              GUI.color = Color.white;
              GUI.color = oldColor;
            }
          }

          // With blockTranparentClicks set, mouse events anywhere inside the rect are consumed,
          // including those over transparent pixels.
          if (e.isMouse && blockTranparentClicks)
          {
            e.Use();
          }
        }
      }

      TextureBox(pos, tex);
      return false;
    }

    public static void HandleGuiChanges() =>
      GUI.color = GUI.enabled == false ? new Color(1, 1, 1, 2) : Color.white;

    /// <summary>
    /// Returns rich-text color names or hex codes; any rarity not listed falls back to white.
    /// </summary>
    public static string GetColorCodeByRarity(Mechanics.ItemRarity _itemRarity)
    {
      switch (_itemRarity)
      {
        case Mechanics.ItemRarity.Common: return "white";
        case Mechanics.ItemRarity.Magical: return "#0066CC";
        case Mechanics.ItemRarity.Rare: return "yellow";
        case Mechanics.ItemRarity.Unique: return "#6600CC";
        default: return "white";
      }
    }
  }
}
