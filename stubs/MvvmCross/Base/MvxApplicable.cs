// Stands in for MvvmCross.Base.MvxApplicable: something (a binding set or description) that is applied once built.
namespace MvvmCross.Base
{
    public interface IMvxApplicable
    {
        void Apply();
    }

    public abstract class MvxApplicable : IMvxApplicable
    {
        public abstract void Apply();
    }
}
