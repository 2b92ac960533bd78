/*
 * Pairs a short code with a collection of metrics and exposes both to protobuf-net through private
 * accessors. The public constructors pass the code through GetCode, which rejects null codes and
 * codes that fail parsing or exceed MAXL_CODE characters, while deserialization sets the code
 * directly without that check.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Elledor.Tags
{
    /// <summary>
    /// Represents a tag qualification.
    /// </summary>
    [ProtoContract]
    public sealed class Qualification
        : ICloneable
    {
        const string FLD_CODE = "Code";
        const string FLD_METRICS = "Metrics";
        /// <summary>
        /// Upper bound on the parsed code length checked in GetCode; a code of 11 characters after
        /// parsing throws.
        /// </summary>
        const int MAXL_CODE = 10;
        const int TAG_CODE = 1;
        const int TAG_METRICS = 2;

        string code;

        readonly MetricCollection metrics;

        /// <summary>
        /// Initializes a new instance of <see cref="Qualification"/>.
        /// </summary>
        public Qualification()
        {
            // Starts with an empty code and no metrics; the serializer can then fill both through
            // the private accessors.
            this.code = String.Empty;
            this.metrics = new MetricCollection();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Qualification"/>.
        /// </summary>
        /// <param name="code"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public Qualification(string code)
        {
            this.code = GetCode(code);
            this.metrics = new MetricCollection();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="q"></param>
        /// <exception cref="System.ArgumentNullException">q is null.</exception>
        public Qualification(Qualification q)
        {
            if (q == null)
                throw new ArgumentNullException("q");

            // A new MetricCollection is built from the source's metrics instead of sharing the
            // source's instance.
            this.code = q.code;
            this.metrics = new MetricCollection(q.metrics);
        }

        public Qualification(string code, IEnumerable<QMetric> metrics)
        {
            this.code = GetCode(code);
            this.metrics = new MetricCollection(metrics);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new Qualification(this);
        }

        #endregion

        /// <summary>
        /// Gets this qualification's code.
        /// </summary>
        public string Code
        {
            get { return this.code; }
        }

        /// <summary>
        /// Gets this qualification's metrics.
        /// </summary>
        public MetricCollection Metrics
        {
            get { return this.metrics; }
        }

        private static string GetCode(string code)
        {
            if (code == null)
                throw new ArgumentNullException("code", Elledor.Tags.Properties.Resources.err_qual_code_null);

            var newCode = StringExtensions.ParseIdentifier(code);
            // A null parse result counts as invalid, as does any result longer than 10 characters.
            if (newCode == null || newCode.Length > MAXL_CODE)
                throw new ArgumentException(Elledor.Tags.Properties.Resources.err_qual_code_invalid, "code");

            return newCode;
        }

        #region Serialization Accessors

        [ProtoMember(TAG_CODE, Name = FLD_CODE)]
        private string Code_
        {
            get { return this.code; }
            // This setter skips GetCode, so deserialized codes are not checked again.
            set { this.code = value; }
        }

        [ProtoMember(TAG_METRICS, Name = FLD_METRICS)]
        private ICollection<QMetric> Metrics_
        {
            // There is no setter, so the serializer can only add metrics into the existing
            // readonly collection.
            get { return this.metrics; }
        }

        #endregion
    }
}
