using AutoMapper;
using AutoMapper.Data;
using AutoMapper.Extensions.ExpressionMapping;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Welledex.FinancialTools.Worker.Scheduler.Config;

namespace Welledex.FinancialTools.Worker.Scheduler
{
    public static class ServiceCollectionExtensions
    {
        #region WorkerScheduler
        /// <summary>
        /// فراخوانی در زمان استارت برنامه در خود بیس پروژه موردنظر
        /// اجرای دستورات در زمان استارت برنامه
        /// </summary>
        /// <param name="services"></param>
        /// <returns></returns>
        public static IServiceCollection AddWorkerSchedulerStartupRunner(this IServiceCollection services)
        {
            // Registers nothing; returns the collection so calls can be chained.
            return services;
        }
        /// <summary>
        /// فراخوانی در زمان استارت برنامه در خود بیس پروژه موردنظر
        /// اجرای دستورات در زمان استارت برنامه
        /// ارتباط بین پروژه های سرویس ها و پروسس ها
        /// </summary>
        /// <param name="services"></param>
        /// <returns></returns>
        public static IServiceCollection AddWorkerSchedulerAutoMapperProfile(this IServiceCollection services)
        {
            return services.Configure<AutoMapper.MapperConfigurationExpression>(options =>
             {
                 options.AddProfile<WorkerSchedulerMapperProfile>();
             });
        }
        #endregion

        /// <summary>
        /// Builds IMapper from the MapperConfigurationExpression options, so profiles added through
        /// Configure, such as the one above, are included.
        /// </summary>
        public static IServiceCollection AddAutoMapper(this IServiceCollection services)
        {
            //check to avoid registering this twice if executed multiple times (i.e. in tests)
            if (services.Any(sd => sd.ServiceType == typeof(IMapper)))
            {
                return services;
            }
            // The factory runs at first resolve, so Configure calls made after this method are
            // still applied.
            services.AddSingleton<IConfigurationProvider>(sp =>
            {
                var options = sp.GetRequiredService<IOptions<MapperConfigurationExpression>>();
                ((Profile)options.Value).AllowNullCollections = true;
                // Extensions must be added before MapperConfiguration is built from the same
                // options object.
                options.Value.AddExpressionMapping();
                options.Value.AddDataReaderMapping();
                return new MapperConfiguration(options.Value);
            });
            services.AddSingleton<IMapper>(sp => new Mapper(sp.GetRequiredService<IConfigurationProvider>()));
            return services;
        }
    }
}
