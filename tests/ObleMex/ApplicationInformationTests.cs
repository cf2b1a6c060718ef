namespace ObleMex.Tests.ObleMex
{
	using System;
	using global::ObleMex.Applications;
	using Xunit;

	public class ApplicationInformationTests
	{
		[Fact]
		public void BuildTimeComesFromVersion()
		{
			Assert.Equal(new DateTime(2000, 4, 10, 1, 0, 0), ApplicationInformation.BuildDateTimeFromVersion(new Version(1, 0, 100, 1800)));
		}

		[Fact]
		public void CreateDescribesTheCallingProgram()
		{
			Assert.Equal(typeof(ApplicationInformationTests).Assembly.GetName().Name, ApplicationInformation.Create().Name);
		}
	}
}
