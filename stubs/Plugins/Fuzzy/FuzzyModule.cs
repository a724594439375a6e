// Stand-in for the third-party fuzzy-logic package (Buckland-style FuzzyModule / FuzzyVariable) used by AIDriverSimple.
using System;
using System.Collections.Generic;

public enum DefuzzifyMethod { MaxAv, Centroid }

// Mamdani inference: Fuzzify the inputs, AddRule(antecedent, consequence), Defuzzify an output.
public class FuzzyModule
{
	sealed class Rule
	{
		public FuzzyTerm antecedent, consequence;
		public void Fire() { consequence.ORwithDOM(antecedent.GetDOM()); }
	}

	readonly Dictionary<string, FuzzyVariable> m_vars = new Dictionary<string, FuzzyVariable>();
	readonly List<Rule> m_rules = new List<Rule>();

	public FuzzyVariable CreateFLV(string name)
	{
		FuzzyVariable v = new FuzzyVariable();
		m_vars[name] = v;
		return v;
	}

	public void AddRule(FuzzyTerm antecedent, FuzzyTerm consequence)
	{
		if (antecedent == null || consequence == null) throw new ArgumentNullException();
		m_rules.Add(new Rule { antecedent = antecedent, consequence = consequence });
	}

	public void Fuzzify(string name, float value) { m_vars[name].Fuzzify(value); }

	// Fires every rule on the current inputs, then turns the output variable's sets into a crisp value.
	public float Defuzzify(string name, DefuzzifyMethod method, int samples = 15)
	{
		FuzzyVariable v = m_vars[name];
		foreach (Rule r in m_rules) r.consequence.ClearDOM();
		foreach (Rule r in m_rules) r.Fire();
		return method == DefuzzifyMethod.Centroid ? v.DefuzzifyCentroid(samples) : v.DefuzzifyMaxAv();
	}
}

public class FuzzyVariable
{
	readonly List<FzSet> m_sets = new List<FzSet>();
	float m_min = float.MaxValue, m_max = float.MinValue;

	// (name, min bound, peak, max bound) for every shape, as in the callers.
	public FzSet AddLeftShoulderSet(string name, float min, float peak, float max) { return Add(new FzSet(name, FzSet.Shape.LeftShoulder, min, peak, max)); }
	public FzSet AddTriangularSet(string name, float min, float peak, float max) { return Add(new FzSet(name, FzSet.Shape.Triangle, min, peak, max)); }
	public FzSet AddRightShoulderSet(string name, float min, float peak, float max) { return Add(new FzSet(name, FzSet.Shape.RightShoulder, min, peak, max)); }

	FzSet Add(FzSet s)
	{
		m_sets.Add(s);
		m_min = Math.Min(m_min, s.min);
		m_max = Math.Max(m_max, s.max);
		return s;
	}

	// Values outside the variable's range count as its edge (the shoulders continue).
	internal void Fuzzify(float value)
	{
		if (m_sets.Count == 0) return;
		value = Math.Clamp(value, m_min, m_max);
		foreach (FzSet s in m_sets) s.dom = s.Membership(value);
	}

	// Confidence-weighted average of the sets' representative values.
	internal float DefuzzifyMaxAv()
	{
		float num = 0f, den = 0f;
		foreach (FzSet s in m_sets) { num += s.Representative * s.dom; den += s.dom; }
		return den > 0f ? num / den : 0f;
	}

	// Centre of gravity of the union of the sets, each clipped at its confidence, sampled over the range.
	internal float DefuzzifyCentroid(int samples)
	{
		if (m_sets.Count == 0 || samples < 1) return 0f;
		float step = (m_max - m_min) / samples, num = 0f, den = 0f;
		for (int i = 0; i <= samples; i++)
		{
			float x = m_min + i * step, mu = 0f;
			foreach (FzSet s in m_sets) mu = Math.Max(mu, Math.Min(s.Membership(x), s.dom));
			num += x * mu;
			den += mu;
		}
		return den > 0f ? num / den : 0f;
	}
}
