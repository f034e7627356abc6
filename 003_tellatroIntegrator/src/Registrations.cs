using Soneta.Business;

[assembly: Service(typeof(tellatro.Integrator.IIntegrator), typeof(tellatro.Integrator.Integrator), Published = true)]
