/// <summary>
/// Where a build is published; the Shutoku web build only runs on its own pages.
/// </summary>
public enum EnumBuildTarget {Default,Shutoku};
