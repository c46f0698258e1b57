// Stand-in for the host IDE platform: one licence that a plug-in needs and that was not found.

namespace _3S.ElreVia.Core.Licensing
{
    public class RequiredLicenseInfo
    {
        public RequiredLicenseInfo(uint productItem, uint featureItem, string title, string description, string company, string fk, string s5c, bool isOptional)
        {
            ProductItem = productItem;
            FeatureItem = featureItem;
            Title = title;
            Description = description;
            Company = company;
            Fk = fk;
            S5c = s5c;
            IsOptional = isOptional;
        }

        public uint ProductItem { get; }

        public uint FeatureItem { get; }

        public string Title { get; }

        public string Description { get; }

        public string Company { get; }

        public string Fk { get; }

        public string S5c { get; }

        public bool IsOptional { get; }

        public override string ToString()
        {
            return string.Format("{0} ({1}): {2} [{3}:{4}]", Title, Company, Description, ProductItem, FeatureItem);
        }
    }
}
