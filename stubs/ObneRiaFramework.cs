// Stand-in for the maker's framework (ObneRia.Nop.Framework.*): the plug-in registrar base, the
// model mapper (on Mapster), the entity kinds that plug-ins schedule and the admin controller base.
// Admin sign-in is not rebuilt: Base7SpikesAdminController does no authorization.
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using ObneRia.Nop.Framework.AutoMapper;

namespace ObneRia.Nop.Framework.DependancyRegistrar
{
    public abstract class BaseDependancyRegistrarnorveRia
    {
        /// <summary>The host's entry: registers the plug-in's model maps and services.</summary>
        public void Register(IServiceCollection services)
        {
            CreateModelMappings();
            RegisterPluginServices(services);
        }

        protected virtual void CreateModelMappings()
        {
        }

        protected virtual void RegisterPluginServices(IServiceCollection services)
        {
        }

        /// <summary>Registers the map from model to entity and back.</summary>
        protected void CreateMvcModelMap<TModel, TEntity>()
        {
            AutoMapperConfiguration7Spikes.Configuration.NewConfig<TModel, TEntity>();
            AutoMapperConfiguration7Spikes.Configuration.NewConfig<TEntity, TModel>();
        }
    }
}

namespace ObneRia.Nop.Framework.AutoMapper
{
    public static class AutoMapperConfiguration7Spikes
    {
        public static TypeAdapterConfig Configuration { get; } = new TypeAdapterConfig { RequireExplicitMapping = true };

        public static TDestination MapTo<TSource, TDestination>(TSource source) =>
            source.Adapt<TSource, TDestination>(Configuration);

        public static TDestination MapTo<TSource, TDestination>(TSource source, TDestination destination) =>
            source.Adapt(destination, Configuration);
    }
}

namespace ObneRia.Nop.Framework.Domain.Enums
{
    public enum EntityType
    {
        Product = 5,
        Category = 10,
        Manufacturer = 15
    }
}

namespace ObneRia.Nop.Framework.Areas.Admin.Controllers
{
    [Area("Admin")]
    public abstract class Base7SpikesAdminController : Controller
    {
    }
}
