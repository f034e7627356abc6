using Soneta.Business;
using Soneta.Business.UI;

[assembly: Service(typeof(tellatro.Integrator.IIntegrator), typeof(tellatro.Integrator.Integrator), Published = true)]
[assembly: MenuTool(typeof(tellatro.Integrator.Exchange.IntegratorMenuToolsWorker))]
[assembly: Service(typeof(Soneta.Core.IIntegratorLicenceService), typeof(Soneta.Integrator.LicenceService))]
