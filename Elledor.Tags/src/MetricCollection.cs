namespace Elledor.Tags
{
	using System;
	using System.Collections.Generic;
	using Properties;

	/// <summary>
	/// Defines an object that represents a collection of unique <see cref="T:QMetric"/> objects.
	/// </summary>
	public class MetricCollection
		: ICollection<QMetric>, ICloneable
	{
		#region Data

		private readonly Dictionary<int, QMetric> metrics;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricCollection"/> class.
		/// </summary>
		public MetricCollection()
		{
			metrics = new Dictionary<int, QMetric>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricCollection"/> class that contains elements copied from the specified collection.
		/// </summary>
		/// <param name="source">The collection whose elements are copied to the new collection.</param>
		public MetricCollection(IEnumerable<QMetric> source)
		{
			// When the source is a collection, its count presizes the dictionary; duplicate keys
			// in it leave it larger than needed.
			metrics = source is ICollection<QMetric>
							? new Dictionary<int, QMetric>(((ICollection<QMetric>) source).Count)
							: new Dictionary<int, QMetric>();

			foreach (var metric in source)
			{
				// Metrics sharing a key overwrite one another, so the last one in the source wins
				// and the count can be smaller than the source.
				metrics[metric.Key] = metric;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricCollection"/> class that clones the specified collection.
		/// </summary>
		/// <param name="source">The source collection.</param>
		public MetricCollection(MetricCollection source)
		{
			// This constructor copies each metric through its copy constructor, unlike the
			// IEnumerable one, which shares the instances.
			metrics = new Dictionary<int, QMetric>(source.Count);

			foreach (var metric in source)
			{
				metrics[metric.Key] = new QMetric(metric);
			}
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Gets or sets the <see cref="T:QMetric"/> with the specified key.
		/// </summary>
		/// <value>
		/// The <see cref="T:QMetric"/> with the specified key.
		/// </value>
		public QMetric this[int key]
		{
			get
			{
				QMetric metric;
				if (!metrics.TryGetValue(key, out metric))
				{
					// A missing key returns null instead of throwing, unlike a dictionary indexer.
					return null;
				}

				return metric;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", Resources.err_qual_qmetric_null);
				}
				// The key must match the metric's own key so the dictionary key and the metric's
				// key always stay in agreement.
				if (key != value.Key)
				{
					throw new ArgumentException(Resources.err_qual_key_mismatch, "key");
				}

				metrics[value.Key] = value;
			}
		}

		/// <summary>
		/// Adds a new metric with the specified key and value.
		/// </summary>
		/// <typeparam name="T">The value type.</typeparam>
		/// <param name="key">The metric key.</param>
		/// <param name="value">The metric value.</param>
		public void Add<T>(int key, T value)
		{
			QMetric metric = new QMetric(key);
			// The metric is built and given its value before being added, so a failing SetValue
			// leaves the collection unchanged.
			metric.SetValue<T>(value);
			Add(metric);
		}

		#endregion

		#region ICollection<QMetric> Implementation

		/// <summary>
		/// Adds the specified metric.
		/// </summary>
		/// <param name="metric">The metric.</param>
		public void Add(QMetric metric)
		{
			if (metric == null)
			{
				throw new ArgumentNullException("metric", Resources.err_qual_qmetric_null);
			}

			// Adding a metric whose key already exists replaces the old one silently rather than
			// throwing, which keeps keys unique.
			metrics[metric.Key] = metric;
		}

		/// <summary>
		/// Removes all items from the <see cref="T:ICollection&lt;QMetric&gt;"/>.
		/// </summary>
		public void Clear()
		{
			metrics.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:ICollection&lt;QMetric&gt;"/> contains a specific value.
		/// </summary>
		/// <param name="metric">The object to locate in the <see cref="T:ICollection&lt;QMetric&gt;"/>.</param>
		/// <returns>
		/// True if item is found in the <see cref="T:ICollection&lt;QMetric&gt;"/>; otherwise, false.
		/// </returns>
		public bool Contains(QMetric metric)
		{
			// Membership is by key only, so a different metric with the same key counts as
			// contained.
			return metric != null && metrics.ContainsKey(metric.Key);
		}

		/// <summary>
		/// Determines whether the <see cref="T:ICollection&lt;QMetric&gt;"/> contains a metric with the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public bool ContainsKey(int key)
		{
			return metrics.ContainsKey(key);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public void CopyTo(QMetric[] array, int arrayIndex)
		{
			metrics.Values.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:ICollection&lt;QMetric&gt;"/>.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the <see cref="T:ICollection&lt;QMetric&gt;"/>.
		/// </returns>
		public int Count
		{
			get { return metrics.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:ICollection&lt;QMetric&gt;"/> is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="metric">The item.</param>
		/// <returns></returns>
		public bool Remove(QMetric metric)
		{
			// Removal goes by key, so it removes whatever metric holds that key, not necessarily
			// this instance.
			return Remove(metric.Key);
		}

		/// <summary>
		/// Removes the item with the specified key.
		/// </summary>
		/// <param name="key">The metric key.</param>
		/// <returns>
		/// True if the item is found in the <see cref="T:ICollection&lt;QMetric&gt;"/> and removed.
		/// </returns>
		public bool Remove(int key)
		{
			return metrics.Remove(key);
		}

		#endregion

		#region ICloneable Implementation

		/// <summary>
		/// Creates a new collection that holds copies of the metrics in this collection.
		/// </summary>
		/// <returns>
		/// A new <see cref="MetricCollection"/>.
		/// </returns>
		public object Clone()
		{
			return new MetricCollection(this);
		}

		#endregion

		#region IEnumerable<QMetric> Implementation

		IEnumerator<QMetric> IEnumerable<QMetric>.GetEnumerator()
		{
			// Enumeration follows the dictionary's value order, which is not guaranteed to match
			// insertion order.
			return metrics.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Implementation

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return metrics.Values.GetEnumerator();
		}

		#endregion
	}
}
