// Stand-in for the third-party fuzzy-logic package's terms (FuzzyTerm, FzSet, FzAND, FzOR, FzVery, FzFairly) used by AIDriverSimple.
using System;

public abstract class FuzzyTerm
{
	public abstract float GetDOM();
	public abstract void ClearDOM();
	public abstract void ORwithDOM(float val);
}

// A membership set of a FuzzyVariable; its DOM is set by Fuzzify (inputs) or by rules (outputs).
public class FzSet : FuzzyTerm
{
	internal enum Shape { LeftShoulder, Triangle, RightShoulder }
	internal readonly Shape shape;
	internal readonly float min, peak, max;
	internal float dom;
	internal readonly string name;

	internal FzSet(string name, Shape shape, float min, float peak, float max)
	{
		this.name = name; this.shape = shape; this.min = min; this.peak = peak; this.max = max;
	}

	// Middle of the plateau for shoulders, the peak for triangles.
	internal float Representative
	{
		get { return shape == Shape.LeftShoulder ? (min + peak) * 0.5f : shape == Shape.RightShoulder ? (peak + max) * 0.5f : peak; }
	}

	internal float Membership(float x)
	{
		if (x < min || x > max) return 0f;
		if (x < peak) return shape == Shape.LeftShoulder ? 1f : (peak > min ? (x - min) / (peak - min) : 1f);
		if (x > peak) return shape == Shape.RightShoulder ? 1f : (max > peak ? (max - x) / (max - peak) : 1f);
		return 1f;
	}

	public override float GetDOM() { return dom; }
	public override void ClearDOM() { dom = 0f; }
	public override void ORwithDOM(float val) { if (val > dom) dom = val; }
}

public class FzAND : FuzzyTerm
{
	readonly FuzzyTerm[] m_terms;
	public FzAND(FuzzyTerm[] terms) { m_terms = (FuzzyTerm[])terms.Clone(); }
	public override float GetDOM()
	{
		float m = float.MaxValue;
		foreach (FuzzyTerm t in m_terms) m = Math.Min(m, t.GetDOM());
		return m_terms.Length > 0 ? m : 0f;
	}
	public override void ClearDOM() { foreach (FuzzyTerm t in m_terms) t.ClearDOM(); }
	public override void ORwithDOM(float val) { foreach (FuzzyTerm t in m_terms) t.ORwithDOM(val); }
}

public class FzOR : FuzzyTerm
{
	readonly FuzzyTerm[] m_terms;
	public FzOR(FuzzyTerm[] terms) { m_terms = (FuzzyTerm[])terms.Clone(); }
	public override float GetDOM()
	{
		float m = 0f;
		foreach (FuzzyTerm t in m_terms) m = Math.Max(m, t.GetDOM());
		return m;
	}
	public override void ClearDOM() { foreach (FuzzyTerm t in m_terms) t.ClearDOM(); }
	public override void ORwithDOM(float val) { foreach (FuzzyTerm t in m_terms) t.ORwithDOM(val); }
}

// Hedges: VERY squares the set's DOM, FAIRLY takes its square root (both ways: read and OR-in).
public class FzVery : FuzzyTerm
{
	readonly FzSet m_set;
	public FzVery(FzSet set) { m_set = set; }
	public override float GetDOM() { return m_set.GetDOM() * m_set.GetDOM(); }
	public override void ClearDOM() { m_set.ClearDOM(); }
	public override void ORwithDOM(float val) { m_set.ORwithDOM(val * val); }
}

public class FzFairly : FuzzyTerm
{
	readonly FzSet m_set;
	public FzFairly(FzSet set) { m_set = set; }
	public override float GetDOM() { return MathF.Sqrt(m_set.GetDOM()); }
	public override void ClearDOM() { m_set.ClearDOM(); }
	public override void ORwithDOM(float val) { m_set.ORwithDOM(MathF.Sqrt(val)); }
}
