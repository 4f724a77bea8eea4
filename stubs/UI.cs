// Stand-in for the game engine: input, camera, sprites, UI, text, tilemaps and pointer events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
    }

    /// <summary>Input as the host sets it between frames: a key is down in the first frame of a press, up in the frame after its release.</summary>
    public static class Input
    {
        static HashSet<KeyCode> wanted = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static float scrollWanted, scroll;
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) wanted.Add(key); else wanted.Remove(key);
        }
        public static void SetMousePosition(Vector3 screenPoint) => mousePosition = screenPoint;
        public static void Scroll(float notches) => scrollWanted += notches * 0.1f;

        internal static void Reset()
        {
            wanted.Clear(); held.Clear(); down.Clear(); up.Clear();
            scroll = scrollWanted = 0;
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(wanted.Except(held));
            up = new HashSet<KeyCode>(held.Except(wanted));
            held = new HashSet<KeyCode>(wanted);
            scroll = scrollWanted;
            scrollWanted = 0;
        }

        /// <summary>A KeyCode name or the engine's short name: "a", "1", "[1]", "escape".</summary>
        public static KeyCode KeyFromName(string name)
        {
            // An unknown name gives KeyCode.None here, so the string overloads return false for
            // it. Unity throws an ArgumentException for an unknown key name.
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => down.Contains(KeyFromName(name));
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyUp(string name) => up.Contains(KeyFromName(name));

        /// <summary>
        /// Keys give exactly -1, 0 or 1 at once, with none of Unity's gravity and sensitivity
        /// smoothing. An axis name that is not listed gives 0, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            bool H(params KeyCode[] keys) => keys.Any(held.Contains);
            switch (axisName)
            {
                case "Horizontal": return (H(KeyCode.D, KeyCode.RightArrow) ? 1 : 0) - (H(KeyCode.A, KeyCode.LeftArrow) ? 1 : 0);
                case "Vertical": return (H(KeyCode.W, KeyCode.UpArrow) ? 1 : 0) - (H(KeyCode.S, KeyCode.DownArrow) ? 1 : 0);
                case "Mouse ScrollWheel": return scroll;
            }
            return 0;
        }
    }

    /// <summary>An orthographic camera: screen pixels map to world units around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && !c.destroyed && c.CompareTag("MainCamera"));

        float UnitsPerPixel => 2 * orthographicSize / Engine.ScreenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Engine.ScreenWidth / 2) * UnitsPerPixel, c.y + (p.y - Engine.ScreenHeight / 2) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Engine.ScreenWidth / 2, (p.y - c.y) / UnitsPerPixel + Engine.ScreenHeight / 2, p.z - c.z);
        }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Material : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>
        /// Empty here: the cursor image never changes, unlike Unity.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => rect != null && rect.Contains(screenPoint);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke()
            {
                foreach (Action a in listeners.ToArray()) a();
            }
        }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        float vertical = 1;
        public float verticalNormalizedPosition { get => vertical; set => vertical = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }

    public class Tile : TileBase
    {
        public Sprite sprite;
    }

    /// <summary>Cells of size 1 from the tilemap's position.</summary>
    public class Tilemap : Component
    {
        internal Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position); else tiles[position] = tile;
        }
        public void SetTiles(Vector3Int[] positions, TileBase[] tileArray)
        {
            for (int i = 0; i < positions.Length; i++) SetTile(positions[i], tileArray[i]);
        }
        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out TileBase t) ? t : null;
        public void ClearAllTiles() => tiles.Clear();
        public IEnumerable<Vector3Int> Cells => tiles.Keys;
        public Vector3 CellToWorld(Vector3Int cell) => transform.position + new Vector3(cell.x, cell.y, cell.z);
        public Vector3 GetCellCenterWorld(Vector3Int cell) => CellToWorld(cell) + new Vector3(0.5f, 0.5f, 0);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public abstract class TMP_InputValidator : UnityEngine.ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
