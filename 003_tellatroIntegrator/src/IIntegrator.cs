namespace tellatro.Integrator
{
    /// <summary>Usługa integratora wywoływana przez hosta (MethodInvoker, AdaptersManager).</summary>
    public interface IIntegrator
    {
        object Get(GetParams pars);

        object Update(UpdateParams pars);
    }
}
