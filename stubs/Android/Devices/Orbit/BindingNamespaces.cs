// Stand-in for the root namespaces of the three Orbit binding projects (OrbitANZBinding.Droid, OrbitMedicareBinding.Droid, OrbitMrzBinding.Droid), which the app
// imports with `using` (FacialVerificationStepActivity.cs) without naming anything in them; a namespace needs one type to exist, so each holds the Java package it binds.
// No device input.
namespace OrbitANZBinding.Droid
{
    public static class BindingInfo
    {
        public const string JavaPackage = "com.galredex.orbitsdk";
    }
}

namespace OrbitMedicareBinding.Droid
{
    public static class BindingInfo
    {
        public const string JavaPackage = "com.galredex.orbitmedicare";
    }
}

namespace OrbitMrzBinding.Droid
{
    public static class BindingInfo
    {
        public const string JavaPackage = "com.galredex.orbit.mrz";
    }
}
