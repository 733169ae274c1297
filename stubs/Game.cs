// A stand-in for the game, not the game: the game types that the mod calls.
using System.Collections.Generic;

namespace System.Runtime.CompilerServices { internal class IsExternalInit { } }

namespace UnityEngine { public class Texture2D { } }

namespace Verse
{
    public record struct IntVec3(int x, int y, int z);
    public record Designation(IntVec3 target, DesignationDef def);
    public record FloatMenuOption(string Label, System.Action action);
    public class SoundDef { }
    public class DesignationDef { }
    public class DrawStyleCategoryDef { }

    public class Map
    {
        public IntVec3 Size;
        public HashSet<IntVec3> fogged = new(), rock = new();
        public DesignationManager designationManager = new();
    }

    public class DesignationManager : HashSet<Designation>
    {
        /// <summary>
        /// Returns a new equal record rather than the stored designation, which is what the game
        /// returns.
        /// </summary>
        public Designation DesignationAt(IntVec3 c, DesignationDef def) => Contains(new(c, def)) ? new(c, def) : null;
        public void AddDesignation(Designation d) => Add(d);
        public bool TryRemoveDesignation(IntVec3 c, DesignationDef def) => Remove(new(c, def));
    }

    public record struct AcceptanceReport(bool Accepted, string Reason)
    {
        public static readonly AcceptanceReport WasAccepted = true, WasRejected = false;
        public static implicit operator AcceptanceReport(bool accepted) => new(accepted, null);
        public static implicit operator AcceptanceReport(string reason) => new(false, reason);
    }

    public static class Extensions
    {
        /// <summary>
        /// Returns the key unchanged, whereas the game looks the key up in the loaded language
        /// data.
        /// </summary>
        public static string Translate(this string key) => key;
        public static bool InBounds(this IntVec3 c, Map map) => c.x >= 0 && c.z >= 0 && c.x < map.Size.x && c.z < map.Size.z;
        public static bool Fogged(this IntVec3 c, Map map) => map.fogged.Contains(c);
        public static object GetFirstMineable(this IntVec3 c, Map map) => map.rock.Contains(c) ? c : null;
    }

    /// <summary>
    /// Always gives default, null for a texture, and reports nothing, whereas the game loads the
    /// asset and logs an error when it is missing.
    /// </summary>
    public static class ContentFinder<T> { public static T Get(string path) => default; }
    public static class GenUI { public static void RenderMouseoverBracket() { } }

    public abstract class Designator
    {
        public string defaultLabel, defaultDesc;
        public UnityEngine.Texture2D icon;
        public bool useMouseIcon;
        public SoundDef soundDragSustain, soundDragChanged, soundSucceeded;
        public Map Map;
        public bool? Succeeded;

        public abstract bool DragDrawMeasurements { get; }
        protected abstract DesignationDef Designation { get; }
        public abstract DrawStyleCategoryDef DrawStyleCategory { get; }
        public abstract IEnumerable<FloatMenuOption> RightClickFloatMenuOptions { get; }
        public abstract AcceptanceReport CanDesignateCell(IntVec3 c);
        public abstract void DesignateSingleCell(IntVec3 c);
        public abstract void DesignateMultiCell(IEnumerable<IntVec3> cells);
        public abstract void SelectedUpdate();
        protected void FinalizeDesignationSucceeded() => Succeeded = true;
        protected void FinalizeDesignationFailed() => Succeeded = false;
    }

    public abstract class Designator_Cells : Designator { }
}

namespace RimWorld
{
    using Verse;

    public static class DesignationDefOf { public static DesignationDef Mine = new(), SmoothWall = new(); }
    public static class DrawStyleCategoryDefOf { public static DrawStyleCategoryDef Mine = new(); }
    public static class SoundDefOf { public static SoundDef Designate_DragStandard = new(), Designate_DragStandard_Changed = new(), Designate_Mine = new(); }
}
