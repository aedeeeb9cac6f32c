// Stand-in for the host platform's Nop.Data: repositories over linq2db on the host's SQLite
// database, the table-name and table-builder hooks that a plug-in implements, and the
// Create.TableFor<T>() step that its migrations call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentMigrator.Builders.Create;
using FluentMigrator.Builders.Create.Table;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Nop.Core;
using Nop.Data.Mapping;
using Nop.Data.Mapping.Builders;

namespace Nop.Data.Mapping
{
    public interface INameCompatibility
    {
        Dictionary<Type, string> TableNames { get; }
    }

    public static class EntityTableName
    {
        /// <summary>The name that an INameCompatibility of the entity's assembly gives, else the class name.</summary>
        public static string Of(Type entityType)
        {
            // Looks only in the entity's own assembly and creates each INameCompatibility anew on
            // every call, whereas nopCommerce gathers these from all loaded assemblies through its
            // type finder.
            var names = entityType.Assembly.GetTypes()
                .Where(type => typeof(INameCompatibility).IsAssignableFrom(type) && !type.IsAbstract)
                .Select(type => ((INameCompatibility)Activator.CreateInstance(type)).TableNames);

            foreach (var tableNames in names)
            {
                if (tableNames.TryGetValue(entityType, out var name))
                {
                    return name;
                }
            }

            return entityType.Name;
        }
    }
}

namespace Nop.Data.Mapping.Builders
{
    public abstract class NopEntityBuilder<TEntity> where TEntity : BaseEntity
    {
        public abstract void MapEntity(CreateTableExpressionBuilder table);
    }
}

namespace Nop.Data
{
    public interface IRepository<TEntity> where TEntity : BaseEntity
    {
        IQueryable<TEntity> Table { get; }

        /// <summary>
        /// No cache and no soft delete run here, so the last two arguments don't change the result.
        /// </summary>
        Task<TEntity> GetByIdAsync(int? id, object cacheKey = null, bool includeDeleted = true);
        Task InsertAsync(TEntity entity);
        Task UpdateAsync(TEntity entity);
        Task DeleteAsync(TEntity entity);
    }

    public class EntityRepository<TEntity> : IRepository<TEntity>, IDisposable where TEntity : BaseEntity
    {
        private static readonly MappingSchema Schema = CreateSchema();
        private readonly DataConnection _connection;

        public EntityRepository(DataOptions options)
        {
            _connection = new DataConnection(options.UseMappingSchema(Schema));
        }

        public IQueryable<TEntity> Table => _connection.GetTable<TEntity>();

        public async Task<TEntity> GetByIdAsync(int? id, object cacheKey = null, bool includeDeleted = true)
        {
            return id == null ? null : await Table.Where(entity => entity.Id == id).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Inserts without a null check and without publishing an entity event, as do update and
        /// delete below, whereas nopCommerce's repository throws ArgumentNullException on null and
        /// by default publishes the matching entity event.
        /// </summary>
        public async Task InsertAsync(TEntity entity)
        {
            entity.Id = await _connection.InsertWithInt32IdentityAsync(entity);
        }

        public Task UpdateAsync(TEntity entity) => _connection.UpdateAsync(entity);

        public Task DeleteAsync(TEntity entity) => _connection.DeleteAsync(entity);

        public void Dispose() => _connection.Dispose();

        private static MappingSchema CreateSchema()
        {
            var schema = new MappingSchema();
            // SQLite hands a TIME column back as a DateTime; its time of day is the stored TimeSpan.
            schema.SetConvertExpression<DateTime, TimeSpan>(dateTime => dateTime.TimeOfDay);
            new FluentMappingBuilder(schema).Entity<TEntity>()
                .HasTableName(EntityTableName.Of(typeof(TEntity)))
                .HasPrimaryKey(entity => entity.Id)
                .HasIdentity(entity => entity.Id)
                .Build();
            return schema;
        }
    }

    public static class AsyncIQueryableExtensions
    {
        public static Task<List<TSource>> ToListAsync<TSource>(this IQueryable<TSource> source) =>
            LinqToDB.Async.AsyncExtensions.ToListAsync(source);

        public static Task<TSource> FirstOrDefaultAsync<TSource>(this IQueryable<TSource> source) =>
            LinqToDB.Async.AsyncExtensions.FirstOrDefaultAsync(source);
    }

    public static class CreateTableExtensions
    {
        /// <summary>
        /// Creates the entity's table: an Id identity key, the columns its NopEntityBuilder maps,
        /// then one column for each remaining property by its type.
        /// </summary>
        public static void TableFor<TEntity>(this ICreateExpressionRoot create) where TEntity : BaseEntity
        {
            var table = (CreateTableExpressionBuilder)create.Table(EntityTableName.Of(typeof(TEntity)));
            table.WithColumn(nameof(BaseEntity.Id)).AsInt32().PrimaryKey().Identity();

            var builderType = typeof(TEntity).Assembly.GetTypes()
                .FirstOrDefault(type => typeof(NopEntityBuilder<TEntity>).IsAssignableFrom(type) && !type.IsAbstract);
            if (builderType != null)
            {
                ((NopEntityBuilder<TEntity>)Activator.CreateInstance(builderType)).MapEntity(table);
            }

            var mapped = table.Expression.Columns.Select(column => column.Name).ToHashSet();
            foreach (var property in typeof(TEntity).GetProperties().Where(property => !mapped.Contains(property.Name)))
            {
                var underlying = Nullable.GetUnderlyingType(property.PropertyType);
                var type = underlying ?? property.PropertyType;
                var column = table.WithColumn(property.Name);
                // Only int, enums, DateTime, bool and string get a column here and any other type
                // throws, so a property such as a TimeSpan must be mapped by the entity builder;
                // nopCommerce's TableFor maps further types such as decimal and Guid.
                var typed = type == typeof(int) || type.IsEnum ? column.AsInt32()
                    : type == typeof(DateTime) ? column.AsDateTime()
                    : type == typeof(bool) ? column.AsBoolean()
                    : type == typeof(string) ? column.AsString()
                    : throw new NotSupportedException($"{typeof(TEntity).Name}.{property.Name}: {type.Name}");
                if (underlying != null || type == typeof(string))
                {
                    typed.Nullable();
                }
                else
                {
                    typed.NotNullable();
                }
            }
        }
    }
}
