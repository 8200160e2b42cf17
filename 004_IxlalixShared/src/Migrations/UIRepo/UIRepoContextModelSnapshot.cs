/*
 * Holds the UI repository context's current model: a single flag-state table keyed by a string id
 * with one serialized-data text column. It must agree with the FlagState migration's target model,
 * because migration tooling compares the live model with it when generating the next UI migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Ixlalix.Shared.Persistence;

#nullable disable

namespace Ixlalix.Shared.Migrations.UIRepo
{
    [DbContext(typeof(UiRepoContext))]
    class UIRepoContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "5.0.3");

            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedFlagState", b =>
                {
                    b.Property<string>("SerializedFlagStateId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    b.HasKey("SerializedFlagStateId");

                    b.ToTable("SerializedFlagStates");
                });
#pragma warning restore 612, 618
        }
    }
}
