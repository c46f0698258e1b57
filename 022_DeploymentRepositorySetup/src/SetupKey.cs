/*
 * Identifies a setup by product, generation and bitness. Equality is delegated to
 * SetupKeyComparer, so two keys are equal exactly when that comparer ranks them 0, and ToString
 * renders for example Tool 2021 (64 bit).
 */
using Deployment.Repository.Setup.Internal;
using System;

namespace Deployment.Repository.Setup {
    public sealed class SetupKey : IEquatable<SetupKey> {

        public string Product { get; set; }

        public string Generation { get; set; }

        public int Bit { get; set; }

        public bool Equals(SetupKey other) {
            return SetupKeyComparer.Instance.Compare(this, other) == 0;
        }

        public override bool Equals(object obj) {
            return Equals(obj as SetupKey);
        }
        public override int GetHashCode() {
            string product = Product;
            int product_hash = product != null ? product.GetHashCode() : 0;
            // Generation enters the hash through the comparer's GetVersionFromGeneration result,
            // not the raw string; a null product or a null derived value contributes 0, and the
            // three parts are combined with XOR.
            int generation_hash = SetupKeyComparer.Instance.GetVersionFromGeneration(Generation)?.GetHashCode() ?? 0;
            int bit_hash = Bit.GetHashCode();
            int hash = product_hash ^ generation_hash ^ bit_hash;
            return hash;
        }

        public override string ToString() => $"{Product} {Generation} ({Bit} bit)";

    }
}
