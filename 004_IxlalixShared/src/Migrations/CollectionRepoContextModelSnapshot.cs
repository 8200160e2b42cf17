/*
 * Records the model EF Core holds for the collection repository context: two tables, each keyed by
 * a string id with one serialized-data text column. Migration tooling compares the current model
 * with this snapshot to decide what a new migration must change, so it has to match the target
 * model of the latest migration for this context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Ixlalix.Shared.Persistence;

#nullable disable

namespace Ixlalix.Shared.Migrations
{
    [DbContext(typeof(CollectionRepoContext))]
    class CollectionRepoContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "5.0.3");

            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedCollector", b =>
                {
                    b.Property<string>("SerializedCollectorId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    // The id column alone is the primary key, so two rows with the same id cannot
                    // both be stored.
                    b.HasKey("SerializedCollectorId");

                    b.ToTable("SerializedCollectors");
                });

            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedMetaModel", b =>
                {
                    b.Property<string>("SerializedMetaModelId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    b.HasKey("SerializedMetaModelId");

                    b.ToTable("SerializedMetaModels");
                });
#pragma warning restore 612, 618
        }
    }
}
