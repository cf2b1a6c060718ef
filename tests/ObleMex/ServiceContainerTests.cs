namespace ObleMex.Tests.ObleMex
{
	using System;
	using global::ObleMex.Services;
	using Xunit;

	public class ServiceContainerTests
	{
		private class Disposable : IDisposable
		{
			public bool Disposed;

			public void Dispose()
			{
				Disposed = true;
			}
		}

		[Fact]
		public void FactoryRunsOnceOnFirstRequest()
		{
			int calls = 0;
			var container = new DefaultServiceContainer();
			container.AddService(typeof(Disposable), new CreateServiceDelegate(() => { calls++; return new Disposable(); }));

			Assert.Equal(0, calls);
			Assert.Same(container.GetService<Disposable>(), container.GetService<Disposable>());
			Assert.Equal(1, calls);
		}

		[Fact]
		public void RemovedOrMissingServiceIsNull()
		{
			var container = new DefaultServiceContainer();
			container.AddService(typeof(string), "x");

			Assert.True(container.RemoveService(typeof(string)));
			Assert.Null(container.GetService<string>());
			Assert.False(container.RemoveService(typeof(string)));
		}

		[Fact]
		public void DisposeDisposesInstancesButNotUnrequestedFactories()
		{
			var instance = new Disposable();
			var fromFactory = new Disposable();
			var container = new DefaultServiceContainer();
			container.AddService(typeof(Disposable), instance);
			container.AddService(typeof(IDisposable), new CreateServiceDelegate(() => fromFactory));

			container.Dispose();

			Assert.True(instance.Disposed);
			Assert.False(fromFactory.Disposed);
		}

		[Fact]
		public void ServiceManagerServesTheCurrentContainerAndDisposes()
		{
			var container = new DefaultServiceContainer();
			container.AddService(typeof(string), "value");
			ServiceManager.CurrentContainer = container;

			Assert.Equal("value", ServiceManager.Current.GetService<string>());
			Assert.True(ServiceManager.Dispose(new Disposable()));
			Assert.False(ServiceManager.Dispose(null));
		}
	}
}
